/*
 * Legacy intensity and luminance lookups that take the ILightDistribution to query as their first
 * argument, unlike IPhotometryCalculator, which has its object fixed at creation. Angles are given
 * as C and g, in radians or degrees, along with the chosen interpolation.
 */
using UnifiedLuminaireDataTools.Abstract.Photometry;

namespace LuminaireDataTools.Abstracts;

/// <summary>
/// Legacy calculation methods that use a light-distribution object instead of the photometric wrapper.
/// </summary>
public interface IPhotometryCalculatorLegacy
{
    double GetIntensityRadianLegacy(ILightDistribution lightDistribution, double cInRadian, double gInRadian, InterpolationType interpolationType);

    double GetIntensityDegreeLegacy(ILightDistribution lightDistribution, double cInDegree, double gInDegree, InterpolationType interpolationType);

    double GetLuminanceRadianLegacy(ILightDistribution lightDistribution, double cInRadian, double gInRadian, InterpolationType interpolationType);

    double GetLuminanceDegreeLegacy(ILightDistribution lightDistribution, double cInDegree, double gInDegree, InterpolationType interpolationType);
}
