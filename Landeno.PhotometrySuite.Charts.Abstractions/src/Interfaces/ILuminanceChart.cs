using Landeno.PhotometrySuite.Charts.Abstractions.Enums;

namespace Landeno.PhotometrySuite.Charts.Abstractions.Interfaces;

/// <summary>
/// This overload takes a table format and returns an untyped object, unlike the bool from
/// IChart.Create.
/// </summary>
public interface ILuminanceChart : IChart
{
    object Create(DataTableFormat dataTableFormat);
}
