/*
 * Holds CIE zonal fluxes in lumens and converts them to and from the ratio form in FluxCode.
 * GetFluxCode normalises this instance, and GetFromFluxCode rebuilds lumens from a code.
 */
using System.Diagnostics;
using Landeno.PhotometrySuite.Core.Interfaces;
using Landeno.PhotometrySuite.Core.MathFunctions;

namespace Landeno.PhotometrySuite.Analytics.Abstractions;

[DebuggerStepThrough]
public struct CieFluxes
{
    public double Fc { get; set; }

    public double Fc1 { get; set; }

    public double Fc2 { get; set; }

    public double Fc3 { get; set; }

    public double Fc4 { get; set; }

    public override string ToString()
    {
        return $"{Fc1}, {Fc2}, {Fc3}, {Fc4}, {Fc} [lm]";
    }

    public FluxCode GetFluxCode(double flux, bool isAbsolute)
    {
        return new FluxCode(this, flux, isAbsolute);
    }

    public static CieFluxes GetFromFluxCode(FluxCode fluxCode, double totalFlux, double maintenanceFactor)
    {
        // Each part is multiplied back through the ratio chain. For example, 1000 lm with factor
        // 0.8 gives 800; with Fc 0.9, Fc4 0.5 and Fc1 0.4, the result is Fc 720, Fc4 360 and Fc1
        // 144.
        var newFlux = totalFlux * maintenanceFactor;
        return new CieFluxes
        {
            Fc = newFlux * fluxCode.Fc,
            Fc1 = newFlux * fluxCode.Fc1 * fluxCode.Fc4 * fluxCode.Fc,
            Fc2 = newFlux * fluxCode.Fc2 * fluxCode.Fc4 * fluxCode.Fc,
            Fc3 = newFlux * fluxCode.Fc3 * fluxCode.Fc4 * fluxCode.Fc,
            Fc4 = newFlux * fluxCode.Fc4 * fluxCode.Fc,
        };
    }
}
