using Landeno.PhotometrySuite.Core.Models;

namespace Landeno.PhotometrySuite.Charts.Abstractions.GfxBase;


/// <summary>
/// Stroke-only counterpart of StrokeAndFillStyle, with no fill colour or gradient.
/// </summary>
public sealed class StrokeStyle : IStrokeStyle
{
    public StrokeStyle()
    {
        // Same defaults as StrokeAndFillStyle: width 1 and black, with DashArray left unset.
        Width = 1;
        StrokeColor = LandenoColors.Black;
    }

    public StrokeStyle(
        double width,
        LandenoColor strokeColor)
    {
        Width = width;
        StrokeColor = strokeColor;
    }

    public StrokeStyle(
        double width,
        LandenoColor strokeColor, DashArray dashArray)
    {
        Width = width;
        DashArray = dashArray;
        StrokeColor = strokeColor;
    }

    /// <summary>
    /// Gets or sets the width of the stroke.
    /// </summary>
    public double Width { get; set; }

    /// <summary>
    /// Gets or sets the color of the stroke.
    /// </summary>
    public LandenoColor StrokeColor { get; set; }

    /// <summary>
    /// Gets or sets the dash pattern of the stroke.
    /// </summary>
    public DashArray DashArray { get; set; }

    /// <summary>
    /// Always returns null here.
    /// </summary>
    public object Transform()
    {
        return null;
    }
}
