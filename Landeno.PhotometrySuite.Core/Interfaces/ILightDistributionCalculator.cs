using Landeno.PhotometrySuite.Core.Enums;
using Landeno.PhotometrySuite.Core.MathFunctions;

namespace Landeno.PhotometrySuite.Core.Interfaces;

/// <summary>
/// Intensities of a light distribution at any C/gamma direction (degrees).
/// </summary>
public interface ILightDistributionCalculator
{
    /// <summary>
    /// Intensity at (c, g) as stored (cd/klm when relative); times GetIntensityFactor() (cd) when
    /// useIntensityFactor is true. Gamma above the measured range gives 0.
    /// </summary>
    double GetIntensity(InterpolationType interpolationType, double c, double g, bool useIntensityFactor = false);

    /// <summary>Factor from the stored values to cd: lamp flux / 1000 when relative, 1 when absolute.</summary>
    double GetIntensityFactor();

    CgDirection GetCgOfMaxIntensity();

    /// <summary>
    /// Full angle between the two directions in the plane through C and C+180 where the intensity
    /// falls to half the plane's maximum, at most 180. False, with 180, when it does not fall that far.
    /// </summary>
    bool TryGetBeamAngleForCPlane(double c, out double beamAngle);
}
