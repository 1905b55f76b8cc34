namespace Landeno.PhotometrySuite.Core.Enums;

/// <summary>
/// How intensities between the measured C/G angles are interpolated.
/// </summary>
public enum InterpolationType
{
    Linear,

    /// <summary>Cubic (Catmull-Rom) spline through the four nearest angles in C and in G.</summary>
    CubicSpline,
}
