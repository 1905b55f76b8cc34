using UnifiedLuminaireDataTools.Abstract.LightEmittingObj;

namespace LuminaireDataTools.Abstracts;

/// <summary>
/// Legacy overloads that take a luminaire object instead of the wrapping type.
/// </summary>
public interface ILeoCalculatorLegacy
{
    /// <summary>
    /// Unlike ILeoCalculator, the light-emitting object is passed on every call instead of being
    /// bound when the calculator is created.
    /// </summary>
    double CalculateLuminanceRadianLegacy(IUldLightEmittingObject leo, double cInRadian, double gInRadian, double flux);

    double CalculateLuminanceDegreeLegacy(IUldLightEmittingObject leo, double cInDegree, double gInDegree, double flux);
}
