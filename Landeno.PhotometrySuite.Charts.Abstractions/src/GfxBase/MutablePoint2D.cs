namespace Landeno.PhotometrySuite.Charts.Abstractions.GfxBase;

/// <summary>
/// A 2D point in whole numbers. A class, so every holder sees a change of X or Y.
/// </summary>
public sealed class MutablePoint2D(int x, int y)
{
    public int X { get; set; } = x;

    public int Y { get; set; } = y;
}
