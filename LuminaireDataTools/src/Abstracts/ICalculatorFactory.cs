using UnifiedLuminaireDataTools.Abstract.LightEmittingObj;
using UnifiedLuminaireDataTools.Abstract.Photometry;

namespace LuminaireDataTools.Abstracts;

/// <summary>
/// Supplies calculator implementations for luminance and photometric queries.
/// </summary>
public interface ICalculatorFactory
{
    /// <summary>
    /// The returned calculator's methods take no object, so every query works on the object given
    /// here.
    /// </summary>
    ILeoCalculator CreateLeoCalculator(IUldLightEmittingObject leo);

    IPhotometryCalculator CreatePhotometryCalculator(IUldPhotometricObject photometricObject);
}
