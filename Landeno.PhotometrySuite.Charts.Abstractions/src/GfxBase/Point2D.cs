namespace Landeno.PhotometrySuite.Charts.Abstractions.GfxBase;

/// <summary>
/// A 2D point in float precision, the counterpart of <see cref="Size2D"/>.
/// </summary>
public readonly struct Point2D(float x, float y)
{
    public float X { get; } = x;

    public float Y { get; } = y;
}
