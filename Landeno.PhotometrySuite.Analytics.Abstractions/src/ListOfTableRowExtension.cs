/*
 * Reads one value column of an LmfTableRow table by linear interpolation over Interval and clamps
 * negative results to 0. Rows must be in ascending Interval order for the search to find the
 * bracketing pair.
 */
namespace Landeno.PhotometrySuite.Analytics.Abstractions;

public static class ListOfTableRowExtension
{
    public static double GetLmf(this List<LmfTableRow> table, DoublePositive value, int idx)
    {
        if (table == null)
        {
            throw new Exception("No matching entry found.");
        }

        if (table.Count == 1)
        {
            return table[0].Values[idx];
        }

        double x1;
        double x2;
        double y1;
        double y2;

        // For example, with intervals 0, 1, 2 and values 1.0, 0.9, 0.8, value 1.5 gives index 1
        // and result 0.85. A value below the first interval gives -1, and the indexing then
        // throws.
        var lowerRowIndex = table.FindLastIndex(e => e.Interval <= value);

        // At or past the last interval, the line runs through the first and last rows. Value 3
        // gives 0.7, and value 20 gives -1.0, which is clamped to 0.
        if (lowerRowIndex == table.Count - 1)
        {
            x1 = table[0].Interval;
            y1 = table[0].Values[idx];
            x2 = table[lowerRowIndex].Interval;
            y2 = table[lowerRowIndex].Values[idx];
        }
        else
        {
            x1 = table[lowerRowIndex].Interval;
            y1 = table[lowerRowIndex].Values[idx];
            x2 = table[lowerRowIndex + 1].Interval;
            y2 = table[lowerRowIndex + 1].Values[idx];
        }

        return Interpolate(value, x1, x2, y1, y2);
    }

    private static double Interpolate(DoublePositive value, double x1, double x2, double y1, double y2)
    {
        var m = (y2 - y1) / (x2 - x1);
        var t = y1 - m * x1;
            
        return Math.Max(m * value + t, 0.0);
    }
}
