namespace Landeno.PhotometrySuite.Charts.Abstractions.GfxBase;

/// <summary>
/// An axis-aligned rectangle in whole numbers, given by its edges: the glare-rating charts pass
/// (minX, minY, maxX, maxY), or (0, 0, Width, Height).
/// </summary>
public readonly struct RectangleI(int left, int top, int right, int bottom)
{
    public int Left { get; } = left;

    public int Top { get; } = top;

    public int Right { get; } = right;

    public int Bottom { get; } = bottom;
}
