namespace Landeno.PhotometrySuite.Charts.Abstractions.GfxBase;

/// <summary>
/// Represents an 2D size.
/// </summary>
public struct Size2D
{
    /// <summary>
    /// Both dimensions are zero, the same value that default(Size2D) produces.
    /// </summary>
    public static readonly Size2D Empty = new(0f, 0f);
    /// <summary>
    /// These are mutable fields in a struct. Setting Width or Height on a copy, such as one
    /// returned from a property, leaves the original unchanged.
    /// </summary>
    private float width;
    private float height;

    /// <summary>
    /// Initialized a new instance of the <see cref="Size2D"/>.
    /// </summary>
    /// <param name="width">The width.</param>
    /// <param name="height">The height.</param>
    public Size2D(float width, float height)
    {
        this.width = width;
        this.height = height;
    }

    /// <summary>
    /// Gets the width of this instance.
    /// </summary>
    public float Width
    {
        // Readonly getters let the value be read on readonly instances without a defensive copy.
        readonly get => width;
        set => width = value;
    }

    /// <summary>
    /// Gets the height of this instance.
    /// </summary>
    public float Height
    {
        readonly get => height;
        set => height = value;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="Size2D"/> from the specified <see cref="Point2D"/>.
    /// </summary>
    /// <param name="pt">A <see cref="Point2D"/>.</param>
    public Size2D(Point2D pt) : this(pt.X, pt.Y)
    {
    }

    // ------ Convert to other types -------------------------------------------------------------

    /// <summary>
    /// Converts this instance to a <see cref="Point2D"/>.
    /// </summary>
    public readonly Point2D ToPoint()
    {
        // X takes Width and Y takes Height, the same mapping as the explicit Point2D conversion.
        return new Point2D(Width, Height);
    }

    /// <summary>
    /// Converts this instance to a <see cref="Size2DI"/>.
    /// </summary>
    public readonly Size2DI ToSizeI()
    {
        // The cast drops the fraction toward zero, so 12.9 becomes 12 and -3.7 becomes -3. Values
        // outside the int range, or NaN, throw OverflowException instead of wrapping.
        var width = checked((int)Width);
        var height = checked((int)Height);
        return new Size2DI(width, height);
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
    public static Size2D Add(Size2D sz1, Size2D sz2)
    {
        return sz1 + sz2;
    }

    /// <summary>
    /// Subtracts the specified sizes.
    /// </summary>
    public static Size2D Subtract(Size2D sz1, Size2D sz2)
    {
        return sz1 - sz2;
    }

    /// <summary>
    /// Adds the two sizes.
    /// </summary>
    public static Size2D operator +(Size2D sz1, Size2D sz2)
    {
        return new Size2D(sz1.Width + sz2.Width, sz1.Height + sz2.Height);
    }

    /// <summary>
    /// Subtracts the two sizes.
    /// </summary>
    public static Size2D operator -(Size2D sz1, Size2D sz2)
    {
        // Nothing clamps the result, so subtracting a larger size gives negative dimensions. For
        // example, (10, 5) minus (12, 3) gives (-2, 2).
        return new Size2D(sz1.Width - sz2.Width, sz1.Height - sz2.Height);
    }

    /// <summary>
    /// Converts a <see cref="Size2D"/> into a <see cref="Point2D"/>.
    /// </summary>
    public static explicit operator Point2D(Size2D size)
    {
        return new Point2D(size.Width, size.Height);
    }

    /// <summary>
    /// Converts a <see cref="Size2DI"/> into a <see cref="Size2D"/>.
    /// </summary>
    public static implicit operator Size2D(Size2DI size)
    {
        // Implicit because every int converts to float, but magnitudes above 16,777,216 can lose
        // their lowest digits.
        return new Size2D(size.Width, size.Height);
    }
}
