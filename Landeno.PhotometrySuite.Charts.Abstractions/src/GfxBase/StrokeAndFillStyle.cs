using Landeno.PhotometrySuite.Charts.Abstractions.Enums;
using Landeno.PhotometrySuite.Core.Models;

namespace Landeno.PhotometrySuite.Charts.Abstractions.GfxBase;

/// <summary>
/// Stroke settings plus a fill that is either a flat colour or a linear gradient.
/// </summary>
public class StrokeAndFillStyle : IStrokeStyle
{
    public StrokeAndFillStyle()
    {
        // The defaults draw a one-unit black outline with a transparent interior. DashArray and
        // Gradient stay unset.
        Width = 1;
        StrokeColor = LandenoColors.Black;
        FillColor = LandenoColors.Transparent;
    }

    public StrokeAndFillStyle(
        double width,
        LandenoColor strokeColor, LandenoColor fillColor)
    {
        Width = width;
        StrokeColor = strokeColor;
        FillColor = fillColor;
    }

    public StrokeAndFillStyle(
        double width,
        LandenoColor strokeColor, LinearGradient gradient)
    {
        // FillColor is not assigned here and keeps its type's default. Gradient is get-only, so
        // this constructor is the only way to set it.
        Width = width;
        Gradient = gradient;
        StrokeColor = strokeColor;
    }

    /// <summary>
    /// Gets or sets the color of the stroke.
    /// </summary>
    public LandenoColor StrokeColor { get; set; }

    /// <summary>
    /// Gets or sets the color which should fill the polygon.
    /// </summary>
    public LandenoColor FillColor { get; set; }


    /// <summary>
    /// Gets or sets the width of the stroke.
    /// </summary>
    public double Width { get; set; }

    /// <summary>
    /// Gets or sets the dash pattern of the stroke.
    /// </summary>
    public DashArray DashArray { get; set; }

    public LinearGradient? Gradient { get; }


    /// <summary>
    /// Always returns null here, so callers of INonDrawable.Transform get no object from this type.
    /// </summary>
    public object Transform()
    {
        return null;
    }

}
