using Landeno.PhotometrySuite.Core.Enums;

namespace Landeno.PhotometrySuite.Core.Models;

/// <summary>
/// Font, alignment, frame and number format of a text or table cell. Styles are built from one
/// another with the copy constructor and an object initialiser that overrides a few values.
/// </summary>
public class TextStyle
{
    public TextStyle()
    {
    }

    /// <summary>Copies every settable value of <paramref name="source"/>.</summary>
    public TextStyle(TextStyle source)
    {
        FontSize = source.FontSize;
        FontName = source.FontName;
        FontWeight = source.FontWeight;
        FontColor = source.FontColor;
        Background = source.Background;
        TextAlignment = source.TextAlignment;
        VerticalTextAlignment = source.VerticalTextAlignment;
        DrawCellFrame = source.DrawCellFrame;
        FrameColor = source.FrameColor;
        FrameThickness = source.FrameThickness;
        Digits = source.Digits;
        Prefix = source.Prefix;
        Suffix = source.Suffix;
    }

    /// <summary>Font size in pt.</summary>
    public double FontSize { get; set; }

    public string FontName { get; set; } = string.Empty;

    public FontWeight FontWeight { get; set; }

    public FontType FontType { get; }

    public LandenoColor FontColor { get; set; }

    public LandenoColor Background { get; set; }

    public BoxOrigin BoxOrigin { get; }

    public TextAlignment TextAlignment { get; set; }

    public VerticalTextAlignment VerticalTextAlignment { get; set; }

    public DrawCellFrame DrawCellFrame { get; set; }

    public LandenoColor FrameColor { get; set; }

    public double FrameThickness { get; set; }

    public Padding Padding { get; }

    /// <summary>Decimals of the numbers written in this style.</summary>
    public Digits Digits { get; set; }

    /// <summary>Written before a number, e.g. "C" for a C-plane column header.</summary>
    public string Prefix { get; set; } = string.Empty;

    /// <summary>Written after a number, e.g. "°".</summary>
    public string Suffix { get; set; } = string.Empty;
}
