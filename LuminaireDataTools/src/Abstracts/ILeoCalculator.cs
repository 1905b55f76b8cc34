/*
 * Contract for luminance at a direction given by C and g angles and a flux. The angles can be
 * given in radians or degrees, and each form has a Legacy twin with the same signature.
 */
namespace LuminaireDataTools.Abstracts;

/// <summary>
/// Luminance calculations on unified light-emitting objects.
/// </summary>
public interface ILeoCalculator
{
    double CalculateLuminanceRadian(double cInRadian, double gInRadian, double flux);

    double CalculateLuminanceDegree(double cInDegree, double gInDegree, double flux);

    double CalculateLuminanceRadianLegacy(double cInRadian, double gInRadian, double flux);

    double CalculateLuminanceDegreeLegacy(double cInDegree, double gInDegree, double flux);
}
