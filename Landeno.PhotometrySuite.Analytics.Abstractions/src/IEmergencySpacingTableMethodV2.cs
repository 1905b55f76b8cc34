/*
 * Stateless spacing calculator. Each method receives photometry data, an array of light point
 * heights and its own thresholds, and returns EmergencyDistances. The two escape-route variants
 * differ in their minimums: one takes a centre-line and a half-width value, the other a single
 * route value.
 */
using Landeno.PhotometrySuite.Core.Interfaces;

namespace Landeno.PhotometrySuite.Analytics.Abstractions;

public interface IEmergencySpacingTableMethodV2
{
    EmergencyDistances[] CalculateEmergencyDistancesDinEn1838_2019(IPhotometryData photometryData, double[] lightPointHeights, double eminCenterLine, double eminHalfWidth, double maxDiversity, double escapeRouteWidth);
    /// <summary>
    /// The two anti-panic methods share one signature; one is named Parallel.
    /// </summary>
    EmergencyDistances[] CalculateAntiPanicDistancesDinEn1838(IPhotometryData photometryData, double[] lightPointHeights, double eminCoreArea, double maxDiversity);
    EmergencyDistances[] CalculateAntiPanicDistancesDinEn1838Parallel(IPhotometryData photometryData, double[] lightPointHeights, double eminCoreArea, double maxDiversity);
    EmergencyDistances[] CalculateEmergencyDistancesDinEn1838_2025(IPhotometryData photometryData, double[] lightPointHeights, double eminEmergencyRoute, double maxDiversity, double escapeRouteWidth);
}
