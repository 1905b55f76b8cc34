namespace Landeno.PhotometrySuite.Charts.Abstractions.Interfaces;

/// <summary>
/// A polar light-distribution chart; renderers take it as any other <see cref="IChart"/>.
/// </summary>
public interface IPolarLdcChart : IChart
{
}
