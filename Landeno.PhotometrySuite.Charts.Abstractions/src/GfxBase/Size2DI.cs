namespace Landeno.PhotometrySuite.Charts.Abstractions.GfxBase;

/// <summary>
/// Represents an 2D size.
/// </summary>
public struct Size2DI
{
    /// <summary>
    /// An empty <see cref="Size2DI" />.
    /// </summary>
    public static readonly Size2DI Empty = new(0, 0);

    /// <summary>
    /// These are mutable struct fields, so changing Width or Height on a copy does not affect the
    /// value it came from.
    /// </summary>
    private int width;
    private int height;

    /// <summary>
    /// Initialized a new instance of the <see cref="Size2DI"/> structure.
    /// </summary>
    /// <param name="width">The width or X coordinate.</param>
    /// <param name="height">The height or Y coordinate.</param>
    public Size2DI(int width, int height)
    {
        // Width doubles as the X coordinate and Height as the Y coordinate when converting to and
        // from Point2DI.
        this.width = width;
        this.height = height;
    }

    /// <summary>
    /// Gets the width of this instance.
    /// </summary>
    public int Width
    {
        readonly get => width;
        set => width = value;
    }

    /// <summary>
    /// Gets the height of this instance.
    /// </summary>
    public int Height
    {
        readonly get => height;
        set => height = value;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="Size2DI"/> from the specified <see cref="Point2DI"/>.
    /// </summary>
    /// <param name="pt">A <see cref="Point2DI"/>.</param>
    public Size2DI(Point2DI pt) : this(pt.X, pt.Y)
    {
    }

    // ------ Convert to other types -------------------------------------------------------------

    /// <summary>
    /// Converts this instance to a <see cref="Point2DI"/>.
    /// </summary>
    public readonly Point2DI ToPointI()
    {
        return new Point2DI(Width, Height);
    }

    // ------ Overrides of Object ----------------------------------------------------------------

    /// <inheritdoc />
    public override readonly string ToString()
    {
        return $"{{Right={Width}, Bottom={Height}}}";
    }

    // ------ Operators --------------------------------------------------------------------------

    /// <summary>
    /// Sums up the specified sizes.
    /// </summary>
    public static Size2DI Add(Size2DI sz1, Size2DI sz2)
    {
        return sz1 + sz2;
    }

    /// <summary>
    /// Subtracts the specified sizes.
    /// </summary>
    public static Size2DI Subtract(Size2DI sz1, Size2DI sz2)
    {
        return sz1 - sz2;
    }

    /// <summary>
    /// Adds the two sizes.
    /// </summary>
    public static Size2DI operator +(Size2DI sz1, Size2DI sz2)
    {
        // There is no checked block here, unlike Size2D.ToSizeI. Under default compiler settings,
        // a sum beyond int.MaxValue wraps to a negative number.
        return new Size2DI(sz1.Width + sz2.Width, sz1.Height + sz2.Height);
    }

    /// <summary>
    /// Subtracts the two sizes.
    /// </summary>
    public static Size2DI operator -(Size2DI sz1, Size2DI sz2)
    {
        // Nothing clamps the result, so it may be negative. For example, (3, 4) minus (5, 1) gives
        // (-2, 3).
        return new Size2DI(sz1.Width - sz2.Width, sz1.Height - sz2.Height);
    }

    /// <summary>
    /// Converts a <see cref="Size2DI"/> into a <see cref="Point2DI"/>.
    /// </summary>
    public static explicit operator Point2DI(Size2DI size)
    {
        return new Point2DI(size.Width, size.Height);
    }
}
