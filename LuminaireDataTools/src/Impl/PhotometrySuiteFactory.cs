/*
 * Creates the photometry library's parsers, file type detectors, LiTG calculators, polar chart
 * settings and charts, photometry data, light distributions, light emitting objects and equipment,
 * and writes photometry data out as LDT bytes. Each method builds a new object on every call and
 * keeps no state, so the only shared state is the lazily created instance behind DefaultInstance.
 * Creating a distribution converts the unified symmetry to the library's own enum first. Creating
 * equipment reads the lamp count, flux, load and color index from the unified lamp data, and the
 * name and color from its first text entry.
 */
using Landeno.PhotometrySuite.Charts.Abstractions.Interfaces;
using Landeno.PhotometrySuite.Charts.Abstractions.Settings;
using Landeno.PhotometrySuite.Export;
using Landeno.PhotometrySuite.Analytics;
using Landeno.PhotometrySuite.Analytics.Abstractions;
using Landeno.PhotometrySuite.Charts.LightDistributionChart;
using Landeno.PhotometrySuite.Core.Enums;
using Landeno.PhotometrySuite.Core.Interfaces;
using Landeno.PhotometrySuite.Core.Models;
using Landeno.PhotometrySuite.Import.Abstractions;
using Landeno.PhotometrySuite.Import.Detector;
using Landeno.PhotometrySuite.Import.Parser;
using LuminaireDataTools.Abstracts;
using LuminaireDataTools.Extensions;
using System.Threading;
using System.Text;
using UnifiedLuminaireDataTools.Abstract.LampData;
using UnifiedLuminaireDataTools.Abstract.Photometry;
// Both photometry models name these; the factory hands out the library's distribution for the unified symmetry.
using ILightDistribution = Landeno.PhotometrySuite.Core.Interfaces.ILightDistribution;
using LdtSymmetry = UnifiedLuminaireDataTools.Abstract.Photometry.LdtSymmetry;

namespace LuminaireDataTools.Impl;

/// <summary>
/// Concrete factory for creating PhotometrySuite objects.
/// </summary>
public sealed class PhotometrySuiteFactory : IPhotometrySuiteFactory
{
    /// <summary>
    /// Guards creation of the shared instance, and its count of one lets a single thread in at a
    /// time.
    /// </summary>
    private static readonly SemaphoreSlim DefaultInstanceLock = new(1, 1);

    private static IPhotometrySuiteFactory? _defaultInstance;

    /// <summary>
    /// Returns a shared singleton instance of this factory.
    /// </summary>
    public static IPhotometrySuiteFactory DefaultInstance
    {
        // Double-checked creation: the unlocked read returns at once after the first build, and
        // the second check after Wait stops a thread that was waiting on the lock from building
        // another instance.
        get
        {
            // Avoid acquiring the async lock on every call when the shared instance is already available
            if (_defaultInstance != null)
            {
                return _defaultInstance;
            }

            try
            {
                DefaultInstanceLock.Wait();
                // Check again if instance was created by another thread while we were waiting for the lock
                if (_defaultInstance != null)
                {
                    return _defaultInstance;
                }
                return _defaultInstance ??= new PhotometrySuiteFactory();
            }
            finally
            {
                // Runs on every way out of the try, including both early returns, so the semaphore
                // count goes back to one.
                DefaultInstanceLock.Release();
            }
        }
    }

    public IPhotometryParser CreatePhotometryParser(LorReturnMode lorReturnMode)
    {
        var parser = new PhotometryParser(lorReturnMode);
        // Every parser handed out by this factory is set to allow a luminous flux of zero.
        parser.AllowLuminousFluxZero(true);
        return parser;
    }

    public ILiTGMethod CreateLiTGCalculator() => new Landeno.PhotometrySuite.Analytics.LiTG.LiTGMethod();

    public IPhotometryFileTypeDetector CreateFileTypeDetector() => new PhotometryFileTypeDetector();

    public PolarLdcSettings CreatePolarSettings() => new();

    public IPolarLdcChart CreatePolarChart(IPhotometryData photometryData, PolarLdcSettings settings) =>
        new PolarLdcChart(photometryData, settings);

    public IPhotometryData CreatePhotometryData(LorReturnMode lorReturnMode) =>
        new PhotometryData(lorReturnMode);

    public IPhotometryData CreatePhotometryData(ILightEmittingObject leo, LorReturnMode lorReturnMode) =>
        new PhotometryData(leo, lorReturnMode);

    /// <summary>
    /// ToPhotometrySuite maps the unified symmetry to the library enum before the call. Flux
    /// defaults to 0 and isAbsolute to false, no message handler is passed, and the last argument
    /// is always the same constant.
    /// </summary>
    public ILightDistribution CreateLightDistribution(
        double[] cAngles,
        double[] gAngles,
        double[] intensities,
        LdtSymmetry symmetry,
        double flux = 0,
        bool isAbsolute = false) =>
        new LightDistribution(
            null, // MessageHandler
            cAngles,
            gAngles,
            intensities,
            symmetry.ToPhotometrySuite(),
            flux,
            isAbsolute,
            0.05);

    /// <summary>
    /// Apart from the distribution, every object built here gets the same fixed constant arguments.
    /// </summary>
    public ILightEmittingObject CreateLightEmittingObject(ILightDistribution lightDistribution) =>
        new LightEmittingObject(lightDistribution, 100d, 100d, 0d, 0d, 0d, 0d);

    /// <summary>
    /// Name and color come only from Texts[0], so the lamp data needs at least one text entry, and
    /// any further entries are ignored.
    /// </summary>
    public IEquipmentMutable CreateEquipment(IUldLampData lampData) =>
        new Equipment(
            lampData.NoLamps,
            lampData.Texts[0].Name,
            lampData.TotalFlux,
            lampData.Texts[0].Color,
            lampData.ColorIndex,
            lampData.TotalLoad);

    public byte[] WritePhotometryDataToLdt(IPhotometryData data)
    {
        var export = new LdtExport();
        // Encoding.Default is the runtime's default encoding, so the text bytes can differ with
        // the platform the process runs on.
        return export.ExportAsByteArray(data, Encoding.Default);
    }
}
