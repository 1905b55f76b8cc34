/*
 * Zonal flux array and workplane and ceiling fluxes computed from photometry data.
 */
using Landeno.PhotometrySuite.Core.Interfaces;

namespace Landeno.PhotometrySuite.Analytics.Abstractions;

public interface ILiTGMethod
{
    double[] GetZonalFluxes(IPhotometryData data);

    DirectLuminousFluxes GetDirectLuminousFluxes(IPhotometryData data);
}
