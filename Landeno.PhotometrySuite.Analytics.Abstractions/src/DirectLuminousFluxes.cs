/*
 * Workplane and ceiling flux arrays, returned together by ILiTGMethod.GetDirectLuminousFluxes.
 */
namespace Landeno.PhotometrySuite.Analytics.Abstractions;

public struct DirectLuminousFluxes(double[] workplane, double[] ceiling)
{
    public double[] ValuesForWorkplane { get; } = workplane;

    public double[] ValuesForCeiling { get; } = ceiling;
}
