namespace Landeno.PhotometrySuite.Charts.Abstractions.GfxBase;

/// <summary>
/// A 2D point in whole numbers, the counterpart of <see cref="Size2DI"/>.
/// </summary>
public readonly struct Point2DI(int x, int y)
{
    public int X { get; } = x;

    public int Y { get; } = y;
}
