/*
 * Contract for reading intensity and luminance from a photometric distribution at a direction
 * given by C and g angles, with the caller choosing the interpolation. No distribution is passed
 * to these methods, so it is fixed when ICalculatorFactory.CreatePhotometryCalculator builds the
 * calculator. Each quantity comes in radian and degree forms, and each of those has a Legacy twin
 * with identical parameters.
 */
using UnifiedLuminaireDataTools.Abstract.Photometry;

namespace LuminaireDataTools.Abstracts;

/// <summary>
/// Helper interface to query intensity / luminance based on photometric distribution.
/// </summary>
public interface IPhotometryCalculator
{
    double GetIntensityRadian(double cInRadian, double gInRadian, InterpolationType interpolationType);

    double GetIntensityDegree(double cInDegree, double gInDegree, InterpolationType interpolationType);

    double GetIntensityRadianLegacy(double cInRadian, double gInRadian, InterpolationType interpolationType);

    double GetIntensityDegreeLegacy(double cInDegree, double gInDegree, InterpolationType interpolationType);

    double GetLuminanceRadian(double cInRadian, double gInRadian, InterpolationType interpolationType);

    double GetLuminanceDegree(double cInDegree, double gInDegree, InterpolationType interpolationType);

    double GetLuminanceRadianLegacy(double cInRadian, double gInRadian, InterpolationType interpolationType);

    double GetLuminanceDegreeLegacy(double cInDegree, double gInDegree, InterpolationType interpolationType);
}
