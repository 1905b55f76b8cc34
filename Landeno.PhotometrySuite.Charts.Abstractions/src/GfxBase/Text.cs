/*
 * Text box drawable placed at X, Y with a Width and Height. The constructor flattens a TextStyle
 * into settable properties for font, colours, alignment, cell frame and padding, so a renderer can
 * read or change each value on this instance. The TextStyle it came from stays reachable for code
 * that needs the whole style.
 */
using Landeno.PhotometrySuite.Charts.Abstractions.Enums;
using Landeno.PhotometrySuite.Core.Enums;
using Landeno.PhotometrySuite.Core.Models;
using FontWeight = Landeno.PhotometrySuite.Core.Enums.FontWeight;
using TextAlignment = Landeno.PhotometrySuite.Core.Enums.TextAlignment;

namespace Landeno.PhotometrySuite.Charts.Abstractions.GfxBase;

public sealed class Text : Shape
{
    /// <summary>
    /// Values are copied once here, so reassigning a field on textStyle later does not change this
    /// Text; FontFamily comes from textStyle.FontName. A null textStyle throws
    /// NullReferenceException at the first read. Rotate defaults to false and clipPath to null.
    /// </summary>
    public Text(string content, double x, double y, double width, double height, TextStyle textStyle, bool rotate = false, ClipPath clipPath = null) : base(clipPath)
    {
        X = x;
        Y = y;
        Width = width;
        Height = height;
        Content = content;
        FontSize = textStyle.FontSize;
        FontFamily = textStyle.FontName;
        FontWeight = textStyle.FontWeight;
        Background = textStyle.Background;
        Rotate = rotate;
        BoxOrigin = textStyle.BoxOrigin;
        TextAlignment = textStyle.TextAlignment;
        VerticalTextAlignment = textStyle.VerticalTextAlignment;
        FontColor = textStyle.FontColor;
        FontType = textStyle.FontType;
        DrawCellFrame = textStyle.DrawCellFrame;
        FrameColor = textStyle.FrameColor;
        FrameThickness = textStyle.FrameThickness;
        Padding = textStyle.Padding;
        // Kept as given, so it can differ from the copied properties after they are changed.
        TextStyle = textStyle;
    }

    public TextStyle TextStyle { get; }

    public double X { get; set; }

    public double Y { get; set; }

    public double Width { get; set; }

    public double Height { get; set; }

    public string Content { get; set; }

    public string FontFamily { get; set; }

    public double FontSize { get; set; }

    public bool Rotate { get; set; }

    public LandenoColor FontColor { get; set; }

    public LandenoColor Background { get; set; }

    public FontWeight FontWeight { get; set; }

    public FontType FontType { get; set; }

    public TextAlignment TextAlignment { get; set; }

    public BoxOrigin BoxOrigin { get; set; }

    public DrawCellFrame DrawCellFrame { get; set; }

    public LandenoColor FrameColor { get; set; }

    public double FrameThickness { get; set; }

    public VerticalTextAlignment VerticalTextAlignment { get; set; }

    public Padding Padding { get; set; }

    public override void Draw(IGfxDevice gfx)
    {
    }
}
