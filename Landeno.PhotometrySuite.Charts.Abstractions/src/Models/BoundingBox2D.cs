namespace Landeno.PhotometrySuite.Charts.Abstractions.Models;

/// <summary>
/// Represents a bounding box (Axis aligned: to be precise).
/// </summary>
/// <param name="x">X-Position.</param>
/// <param name="y">Y-Position.</param>
/// <param name="width">Width.</param>
/// <param name="height">Height.</param>
public struct BoundingBox2D(double x, double y, double width, double height)
{
    /// <summary>
    /// Gets X coordinate.
    /// </summary>
    public double X { get; } = x;

    /// <summary>
    /// Gets Y coordinate.
    /// </summary>
    public double Y { get; } = y;

    /// <summary>
    /// Gets width.
    /// </summary>
    public double Width { get; } = width;

    /// <summary>
    /// Gets height.
    /// </summary>
    public double Height { get; } = height;

    /// <summary>
    /// Determines if the bounding box collides with another bounding box.
    /// </summary>
    /// <returns>True or false depending on whether the object are colliding.</returns>
    public bool IsCollidingWith(BoundingBox2D boundingBox2D)
    {
        // All comparisons are inclusive, so boxes that merely touch count as colliding:
        // (0,0,10,10) and (10,0,5,5) give 10 >= 10 and collide. X and Y are treated as the lower
        // corner, with non-negative sizes.
        return X + Width >= boundingBox2D.X
            && X <= boundingBox2D.X + boundingBox2D.Width
            && Y + Height >= boundingBox2D.Y
            && Y <= boundingBox2D.Y + boundingBox2D.Height;
    }
}
