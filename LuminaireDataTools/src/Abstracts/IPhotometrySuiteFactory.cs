/*
 * Gathers construction of the bundled photometry library's objects behind one interface, from
 * parsers and charts to photometry data, distributions and LDT bytes. Several creators take a
 * LorReturnMode, and Constants.DefaultLorReturnMode offers a default for it. A polar chart needs
 * both photometry data and settings, which CreatePolarSettings can supply.
 */
using Landeno.PhotometrySuite.Analytics.Abstractions;
using Landeno.PhotometrySuite.Charts.Abstractions.Interfaces;
using Landeno.PhotometrySuite.Charts.Abstractions.Settings;
using Landeno.PhotometrySuite.Core.Enums;
using Landeno.PhotometrySuite.Core.Interfaces;
using Landeno.PhotometrySuite.Import.Abstractions;
using UnifiedLuminaireDataTools.Abstract.LampData;

namespace LuminaireDataTools.Abstracts;

/// <summary>
/// Convenience factory for objects provided by the bundled photometry library.
/// </summary>
public interface IPhotometrySuiteFactory
{
    IPhotometryParser CreatePhotometryParser(LorReturnMode lorReturnMode);

    IPhotometryFileTypeDetector CreateFileTypeDetector();

    ILiTGMethod CreateLiTGCalculator();

    PolarLdcSettings CreatePolarSettings();

    IPolarLdcChart CreatePolarChart(IPhotometryData photometryData, PolarLdcSettings settings);

    IPhotometryData CreatePhotometryData(LorReturnMode lorReturnMode);

    IPhotometryData CreatePhotometryData(ILightEmittingObject leo, LorReturnMode lorReturnMode);

    /// <summary>
    /// The symmetry parameter is written with its full name because the imported core enums
    /// namespace of the library also declares an LdtSymmetry; PhotometrySuiteConverter maps between
    /// the two.
    /// </summary>
    ILightDistribution CreateLightDistribution(double[] cAngles,
            double[] gAngles,
            double[] intensities,
            UnifiedLuminaireDataTools.Abstract.Photometry.LdtSymmetry symmetry,
            double flux = 0,
            bool isAbsolute = false);

    ILightEmittingObject CreateLightEmittingObject(ILightDistribution lightDistribution);

    byte[] WritePhotometryDataToLdt(IPhotometryData data);

    IEquipmentMutable CreateEquipment(IUldLampData lampData);
}
