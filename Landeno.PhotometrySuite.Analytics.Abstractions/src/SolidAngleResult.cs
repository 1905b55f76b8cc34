/*
 * Flux and its fraction for one solid-angle type, listed by IBUGRatingTableResult.
 */
namespace Landeno.PhotometrySuite.Analytics.Abstractions;

public struct SolidAngleResult
{
    public SolidAngleResult(SolidAngleType solidAngleType, double flux, double fraction) : this()
    {
        SolidAngleType = solidAngleType;
        LuminousFlux = flux;
        Fraction = fraction;
    }

    public SolidAngleType SolidAngleType { get; }

    public double Fraction { get; }

    public double LuminousFlux { get; }

    public override string ToString()
    {
        // The P1 format multiplies Fraction by 100, so 0.253 prints as about 25.3 %; flux is shown
        // with two decimals.
        return $"SolidAngleType {SolidAngleType.ToString()}, {LuminousFlux:F2} lm, Fraction {Fraction:P1}";
    }
}
