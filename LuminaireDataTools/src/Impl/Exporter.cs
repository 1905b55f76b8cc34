/*
 * Turns a photometric object into polar diagram image bytes or LDT file bytes. Both paths rebuild
 * a light distribution from the object's angles, intensities and symmetry and wrap it in
 * photometry data. They then copy metadata, lamp equipment and dimensions from the object, its LEO
 * and that LEO's parent onto the change model. The diagram overloads chain: LEO to photometric
 * object to photometry data to rendered chart.
 */
using System;
using System.Linq;
using System.Threading;
using Landeno.PhotometrySuite.Charts.Abstractions.GfxBase;
using Landeno.PhotometrySuite.Charts.Abstractions.Interfaces;
using Landeno.PhotometrySuite.Charts.Abstractions.Settings;
using Landeno.PhotometrySuite.Core.Enums;
using Landeno.PhotometrySuite.Core.Interfaces;
using Landeno.PhotometrySuite.Gfx.FormatExtensions;
using LuminaireDataTools.Abstracts;
using UnifiedLuminaireDataTools.Abstract.DataItem;
using UnifiedLuminaireDataTools.Abstract.LightEmittingObj;
using UnifiedLuminaireDataTools.Abstract.Photometry;

namespace LuminaireDataTools.Impl;

public class Exporter : IExporter
{
    private static IExporter? _defaultInstance;
    private readonly IPhotometrySuiteFactory _factory;
    private static readonly SemaphoreSlim DefaultInstanceLock = new(1, 1);

    public static IExporter DefaultInstance
    {
        get
        {
            if (_defaultInstance != null)
            {
                return _defaultInstance;
            }

            try
            {
                DefaultInstanceLock.Wait();

                if (_defaultInstance != null)
                {
                    return _defaultInstance;
                }

                return _defaultInstance ??= new Exporter(PhotometrySuiteFactory.DefaultInstance);
            }
            finally
            {
                DefaultInstanceLock.Release();
            }
        }
    }

    public Exporter(IPhotometrySuiteFactory factory)
    {
        _factory = factory;
    }

    /// <inheritdoc />
    public byte[] CreatePolarDiagram(IUldLightEmittingObject uldLightEmittingObj, int size, GfxFormat format)
    {
        // Only LEOs with a photometric object can be drawn, since that object is the only source
        // for the distribution.
        if (uldLightEmittingObj.PhotometricObject == null)
        {
            throw new ArgumentException("LEO must have a photometric object");
        }

        return CreatePolarDiagram(uldLightEmittingObj.PhotometricObject, size, format);
    }

    /// <inheritdoc />
    public byte[] CreatePolarDiagram(IUldPhotometricObject photometricObject, int size, GfxFormat format)
    {
        // Flux comes from the first lamp entry of the owning LEO. With no LEO or no lamp entries
        // it is 0, and photometry counts as relative unless the LEO marks it absolute.
        var lightDistribution = _factory.CreateLightDistribution(
            photometricObject.CAngles,
            photometricObject.GAngles,
            photometricObject.IntensityValues,
            photometricObject.Symmetry,
            photometricObject.UldLightEmittingObject?.LampDatas.FirstOrDefault()?.TotalFlux ?? 0,
            photometricObject.UldLightEmittingObject?.IsAbsolutePhotometry ?? false);

        var leo = _factory.CreateLightEmittingObject(lightDistribution);

        var photometryData = _factory.CreatePhotometryData(leo, LorReturnMode.ReturnAny);

        // Enrichment must follow CreatePhotometryData, because it writes into the change model
        // that call produces.
        EnrichPhotometryData(photometricObject, photometryData);

        return CreatePolarDiagram(photometryData, size, format);
    }

    /// <inheritdoc />
    public byte[] CreatePolarDiagram(IPhotometryData photometryData, int size, GfxFormat format)
    {
        var settings = CreateDefaultSettings(size);

        IPolarLdcChart chart = _factory.CreatePolarChart(photometryData, settings);

        return format.GetRenderer().SaveToByteArray(chart);
    }

    ///<inheritdoc/>
    public byte[] CreateLdtFile(IUldPhotometricObject photometricObject)
    {
        var lightDistribution = _factory.CreateLightDistribution(
            photometricObject.CAngles,
            photometricObject.GAngles,
            photometricObject.IntensityValues,
            photometricObject.Symmetry,
            photometricObject.UldLightEmittingObject?.LampDatas.FirstOrDefault()?.TotalFlux ?? 0,
            photometricObject.UldLightEmittingObject?.IsAbsolutePhotometry ?? false);

        var leo = _factory.CreateLightEmittingObject(lightDistribution);

        var photometryData = _factory.CreatePhotometryData(leo, LorReturnMode.ReturnAny);

        EnrichPhotometryData(photometricObject, photometryData);

        return _factory.WritePhotometryDataToLdt(photometryData);
    }

    private void EnrichPhotometryData(IUldPhotometricObject photometricObject, IPhotometryData photometryData)
    {
        // The three steps write disjoint fields. The second and third return early when there is
        // no LEO or the LEO has no parent, leaving those fields as CreatePhotometryData set them.
        EnrichPhotometryDataFromPhotometricObject(photometryData, photometricObject);

        EnrichPhotometryDataFromLightEmittingObject(photometryData, photometricObject.UldLightEmittingObject);

        EnrichPhotometryDataFromDataItem(photometryData, photometricObject.UldLightEmittingObject?.Parent);
    }

    private void EnrichPhotometryDataFromPhotometricObject(IPhotometryData photometryData, IUldPhotometricObject photometricObject)
    {
        photometryData.ChangeModel.Manufacturer = photometricObject.Manufacturer;
        photometryData.ChangeModel.Metadata.ReportNumber = photometricObject.MeasureProtocol;
        photometryData.ChangeModel.Metadata.Filename = photometricObject.Url;
        photometryData.ChangeModel.DirectRatios = photometricObject.DirectRatios;

        // Assumes the change model holds at least one LEO entry; only the first one receives the
        // correction factor.
        photometryData.ChangeModel.Leos[0].Photometry.ConversionFactor = photometricObject.CorrectionFactor;

        photometryData.ChangeModel.Metadata.Tilt = photometricObject.MeasureTilt;
    }

    private void EnrichPhotometryDataFromLightEmittingObject(IPhotometryData photometryData, IUldLightEmittingObject? leoItem)
    {
        if (leoItem == null)
        {
            return;
        }

        // Creates one equipment per lamp entry and replaces any list already on the model; an
        // empty lamp list yields an empty equipment list.
        photometryData.ChangeModel.Equipments = leoItem.LampDatas.Select(ld => _factory.CreateEquipment(ld)).ToList();

        photometryData.ChangeModel.ProductName = leoItem.Name;
        // Size.Y feeds Length and Size.X feeds Width, each scaled by 1000; for example, a Size of
        // (0.6, 1.2) gives width 600 and length 1200.
        photometryData.ChangeModel.Leos[0].Length = leoItem.Size.Y * 1000d;
        photometryData.ChangeModel.Leos[0].Width = leoItem.Size.X * 1000d;

        photometryData.ChangeModel.Leos[0].HeightC0 = leoItem.HeightC0 * 1000;
        photometryData.ChangeModel.Leos[0].HeightC90 = leoItem.HeightC90 * 1000;
        photometryData.ChangeModel.Leos[0].HeightC180 = leoItem.HeightC180 * 1000;
        photometryData.ChangeModel.Leos[0].HeightC270 = leoItem.HeightC270 * 1000;
    }

    private void EnrichPhotometryDataFromDataItem(IPhotometryData photometryData, IUldDataItem? dataItem)
    {
        if (dataItem == null)
        {
            return;
        }

        // Only rectangular prisms and cylinders map to an LDT geometry; any other shape keeps the
        // geometry already on the model.
        photometryData.ChangeModel.Geometry = dataItem.Shape switch
        {
            Shape3dCodes.RectangularPrism => LdtGeometry.C_Plane_Rectangular,
            Shape3dCodes.Cylinder => LdtGeometry.C_Plane_Circular,
            _ => photometryData.ChangeModel.Geometry
        };

        // Requires at least one text entry; the article number of the first entry becomes the
        // product number.
        photometryData.ChangeModel.ProductNumber = dataItem.Texts[0].ArticleNo;
        // Overall dimensions use the same factor as the LEO: Y goes to length, X to width and Z to
        // height, each times 1000.
        photometryData.ChangeModel.Length = dataItem.Size.Y * 1000d;
        photometryData.ChangeModel.Width = dataItem.Size.X * 1000d;
        photometryData.ChangeModel.Height = dataItem.Size.Z * 1000d;
    }

    private PolarLdcSettings CreateDefaultSettings(int size)
    {
        var settings = _factory.CreatePolarSettings();

        // A non-positive size falls back to 100, so 0 and -20 both give a canvas of 100; positive
        // values pass through unchanged.
        size = size <= 0 ? 100 : size;

        settings.Dimensions = new CanvasSize(size);
        // Legend, angle and intensity labels, unit and efficacy are all hidden, and frame and axes
        // are drawn one unit wide, leaving little beyond the curve.
        settings.ShowLegend = false;
        settings.ShowAngles = false;
        settings.ShowIntensities = false;
        settings.ShowValueUnit = false;
        settings.ShowEfficacy = false;

        settings.FrameWidth = 1;
        settings.CoordSysWidth = 1;

        return settings;
    }
}
