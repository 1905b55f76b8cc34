namespace Landeno.PhotometrySuite.Charts.Abstractions.GfxBase;

/// <summary>
/// Represents a mutable 2D size.
/// </summary>
public sealed class MutableSize2D
{
    /// <summary>
    /// Initializes a new instance of the <see cref="MutableSize2D"/>.
    /// </summary>
    public MutableSize2D(int width, int height)
    {
        // Unlike Size2DI this is a class, so assignment shares one instance. Changes made through
        // Width or Height are seen by every holder.
        Width = width;
        Height = height;
    }

    /// <summary>
    /// Gets or sets the width.
    /// </summary>
    public int Width { get; set; }

    /// <summary>
    /// Gets or sets the height.
    /// </summary>
    public int Height { get; set; }

    // ------ Overrides of Object ----------------------------------------------------------------

    /// <inheritdoc />
    // ReSharper disable SpecifyACultureInStringConversionExplicitly
    public override string ToString()
    {
        return $"{{Right={Width}, Bottom={Height}}}";
    }
}
