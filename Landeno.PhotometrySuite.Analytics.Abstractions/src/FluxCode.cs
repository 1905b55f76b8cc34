/*
 * Stores CIE flux-code ratios. The seven-argument constructor turns five flux values into Fc1 to
 * Fc3 over Fc4, Fc4 over Fc, and a total fraction capped at 1. The five-argument constructor takes
 * ready ratios.
 */
using Landeno.PhotometrySuite.Core.MathFunctions;

namespace Landeno.PhotometrySuite.Analytics.Abstractions;

public struct FluxCode
{
    public FluxCode(CieFluxes cie, double flux, bool isAbsolute) :
        this(cie.Fc1, cie.Fc2, cie.Fc3, cie.Fc4, cie.Fc, flux, isAbsolute)
    {
    }

    public FluxCode(double fc1, double fc2, double fc3, double fc4, double fc, double flux, bool isAbsolute)
    {
        // Multiplying by flux cancels out in every ratio. It matters only when flux is 0: then
        // every part is 0, and GetPart turns each 0/0 into 0.
        Fc = fc * flux;
        Fc1 = fc1 * flux;
        Fc2 = fc2 * flux;
        Fc3 = fc3 * flux;
        Fc4 = fc4 * flux;

        // Order matters. Fc1 to Fc3 must be divided by the unscaled Fc4, and Fc4 by Fc before Fc
        // is replaced. For example, 200, 400, 600, 800 and 1000 lm give 0.25, 0.5, 0.75 and 0.8.
        Fc1 = GetPart(Fc1, Fc4);
        Fc2 = GetPart(Fc2, Fc4);
        Fc3 = GetPart(Fc3, Fc4);
        Fc4 = GetPart(Fc4, Fc);

        // In the non-absolute case this reduces to fc divided by Std.ReferenceFlux.
        Fc = isAbsolute ? 1.0 : GetPart(Fc, flux * Std.ReferenceFlux);

        if (Fc > 1.0)
        {
            Fc = 1.0;
        }
    }

    /// <summary>
    /// Takes ready fractions as given. The fifth, fc, becomes Fc.
    /// </summary>
    public FluxCode(double fc1, double fc2, double fc3, double fc4, double fc)
    {
        Fc = fc;
        Fc1 = fc1;
        Fc2 = fc2;
        Fc3 = fc3;
        Fc4 = fc4;
    }

    public double Fc1 { get; set; }

    public double Fc2 { get; set; }

    public double Fc3 { get; set; }

    public double Fc4 { get; set; }

    public double Fc { get; set; }

    public override string ToString()
    {
        return $"{Fc1 * 100.0:f0} {Fc2 * 100.0:f0} {Fc3 * 100.0:f0} {Fc4 * 100.0:f0} {Fc * 100.0:f0}";
    }

    private double GetPart(double fcX, double fc)
    {
        // 0/0 gives NaN, which is mapped to 0. A non-zero part over 0 gives infinity, which is
        // returned unchanged.
        fcX /= fc;
        return !fcX.Equals(double.NaN) ? fcX : 0.0;
    }
}
