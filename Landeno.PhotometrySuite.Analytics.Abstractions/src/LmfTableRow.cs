/*
 * One table row for ListOfTableRowExtension.GetLmf: an Interval key and value columns chosen by
 * index; ToString joins them with spaces.
 */
namespace Landeno.PhotometrySuite.Analytics.Abstractions;

public struct LmfTableRow(double interval, double[] values)
{
    public double Interval { get; } = interval;

    public double[] Values { get; } = values;

    public override string ToString()
    {
        return $"{Interval} {string.Join(" ", Values)}";
    }
}
