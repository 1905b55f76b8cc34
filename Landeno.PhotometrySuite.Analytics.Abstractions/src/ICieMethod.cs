/*
 * Gathers CIE evaluations of photometry data: a try-style class string, a LuminaireClass, a
 * FluxCode, two flux arrays and CieFluxes. GetCieFluxes accepts either photometry data or a light
 * distribution, and asRelativeValues defaults to false.
 */
using Landeno.PhotometrySuite.Core.Interfaces;

namespace Landeno.PhotometrySuite.Analytics.Abstractions;

public interface ICieMethod
{
    bool TryGetCIEClass(IPhotometryData data, out string classification);

    LuminaireClass GetCIELuminaireClass(IPhotometryData data);

    FluxCode GetFluxCode(IPhotometryData data, double flux = 0.0);

    double[] GetCIELuminousFluxesForUTE(IPhotometryData data);

    double[] GetCIENormalizedLuminousFluxes(IPhotometryData data);

    CieFluxes GetCieFluxes(IPhotometryData data, bool asRelativeValues = false);

    CieFluxes GetCieFluxes(ILightDistribution ld, bool asRelativeValues = false);
}
