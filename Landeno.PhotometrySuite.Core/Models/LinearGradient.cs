namespace Landeno.PhotometrySuite.Core.Models;

/// <summary>
/// Fill of a shape that runs from one colour to another (StrokeAndFillStyle.Gradient).
/// </summary>
public class LinearGradient
{
}
