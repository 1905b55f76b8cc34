/*
 * Stateful spacing calculator. The Calculate methods take only a height and sometimes an angle, so
 * photometry reaches them only through earlier AddPhotometryData calls on the same instance.
 * InputParams exposes the settings they use.
 */
using Landeno.PhotometrySuite.Core.Interfaces;
using Landeno.PhotometrySuite.Core.Models;

namespace Landeno.PhotometrySuite.Analytics.Abstractions;

public interface IEmergencySpacingTableMethod
{
    SpacingTableInputParams InputParams { get; }

    void AddPhotometryData(IPhotometryData photometryData);

    void AddPhotometryData(IList<IPhotometryData> photometryDataList);

    SpacingTableEntry CalculateEntry(double lightPointHeight);

    SpacingEscapeRoute CalculateDistance(double lightPointHeight, double cAngleInDeg);

    SpacingAntiPanic CalculateAntiPanicDistances(double lightPointHeight, double cAngleInDeg);

    SpacingAntiPanic CalculateAntiPanicDistancesAlternativeLuminaireLuminaireDistances(double lightPointHeight);
}
