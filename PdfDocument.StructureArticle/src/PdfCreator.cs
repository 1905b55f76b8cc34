/*
 * Builds a PdfArticle from a Structure Article and hands it, with the manufacturer info and
 * optional Font, to PdfDocument for writing to a file. CreatePdfArticle fills in names that fall
 * back to language 0, mounting and IP text, and dimensions read through DBA with two queries per
 * value. It also adds the article picture, a polar LDC chart and up to ten equipment entries. The
 * chart depends on one chosen LEO: GetLeo picks it, GetLdcId walks an ordered chain of photometry
 * sources, and GetEquipmentFlux supplies the lamp flux. Errors are logged rather than thrown at
 * both the article and the file level, so a partly filled article is still passed on to
 * PdfDocument.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Landeno.Data.OleDatabases;
using Landeno.PlugInComponents.Translations;
using Microsoft.Extensions.Logging;
using PdfDocument.Model;
using Structure;
using static Structure.ULDEngine;
using File = Structure.File;

namespace PdfDocument.StructureArticle;

public class PdfCreator
{
    private readonly PdfDocument _pdfDocument;
    private readonly PictureRepository _pictureRepository;
    private readonly DBA dba;
    private readonly PdfManufacturerInfo manufacturerInfo;
    private readonly ILogger logger;

    /// <summary>
    /// Each instance builds its own PdfDocument and PictureRepository, and both share the given
    /// logger.
    /// </summary>
    public PdfCreator(DBA dba, PdfManufacturerInfo pdfManufacturerInfo, ILogger logger)
    {
        this.dba = dba;
        manufacturerInfo = pdfManufacturerInfo;
        this.logger = logger;
        _pdfDocument = new PdfDocument(logger);
        _pictureRepository = new PictureRepository(logger);
    }

    /// <summary>
    /// Passed unchanged to PdfDocument on every CreatePdf call, so it must be set before that call
    /// to take effect; null is allowed.
    /// </summary>
    public string? Font { get; set; }

    public void CreatePdf(Article article, int langId, string pdfFilePath)
    {
        CreatePdf(article, langId, pdfFilePath, true, true);
    }

    public void CreatePdf(Article article, int langId, string pdfFilePath, bool showGroup1, bool showGroup2)
    {
        try
        {
            var pdfArticle = CreatePdfArticle(article, langId, showGroup1, showGroup2);
            _pdfDocument.CreatePdfAndSaveToFile(pdfArticle, manufacturerInfo, pdfFilePath, Font, langId);
        }
        catch (Exception e)
        {
            logger.LogError(e, "Could not create PDF");
        }
        finally
        {
            // Runs after success and after a logged failure alike; nothing here recreates
            // _pdfDocument afterwards.
            _pdfDocument.Dispose();
        }
    }

    private PdfArticle CreatePdfArticle(Article article, int langId, bool showGroup1, bool showGroup2)
    {
        var pdfArticle = new PdfArticle();

        // Fields are filled in this order, and any exception stops the rest: the error is logged
        // and the article is returned with only the fields set so far. For example, a missing LDC
        // makes GetLdcId throw, which leaves Ldc, both groups and Equipment unset.
        try
        {
            pdfArticle.Name = GetLdiName(() => article.GetName(langId), () => article.GetName(0));
            pdfArticle.Number = GetLdiName(() => article.GetNumber(langId), () => article.GetNumber(0));
            pdfArticle.Description = GetLdiName(() => article.GetDescription(langId), () => article.GetDescription(0));
            pdfArticle.MountigType = GetMountingType(article, langId);
            pdfArticle.IP = GetIp(article, langId);
            pdfArticle.IK = article.IkRating;
            pdfArticle.Dimensions = GetDimensions(article);
            // A null Picture throws inside PictureRepository, which ends the filling here through
            // the catch below.
            pdfArticle.ArticlePicture = _pictureRepository.GetImageAsBase64String(article.Picture);

            var ldcFile = GetLdc(article);
            var flux = GetEquipmentFlux(article);
            // Ldc may be null, because PictureRepository logs chart errors and returns null
            // instead of throwing.
            pdfArticle.Ldc = _pictureRepository.GetPolarLdcAsSvg(ldcFile, flux);

            if (showGroup1)
            {
                // First throws when no group has NodeSubType 8 (or 9 below), and the catch turns
                // that into a logged error with Equipment left unset.
                var group1 = article.Groups.First(g => g.NodeSubType == 8);
                pdfArticle.Group1 = GetLdiName(() => group1.GetName(langId), () => group1.GetName(0));
            }
            if (showGroup2)
            {
                var group2 = article.Groups.First(g => g.NodeSubType == 9);
                pdfArticle.Group2 = GetLdiName(() => group2.GetName(langId), () => group2.GetName(0));
            }
            pdfArticle.Equipment = GetEquipment(article, langId);
        }
        catch (Exception e)
        {
            logger.LogError(e, "Can't create PdfArticle for article {ArticleId}. {Message}", article.ID, e.Message);
        }

        return pdfArticle;
    }

    /// <summary>
    /// MountingNode takes precedence over the optionals, and only the first optional is named; with
    /// neither, the text is empty.
    /// </summary>
    private string GetMountingType(Article article, int langId)
    {
        if (article.MountingNode != null)
            return dba.GetMountingTypeName(article.MountingNode.MountingType, article.MountingNode.LandenoDefined, langId, false);
        if (article.MountingOptionalsNode != null && article.MountingOptionalsNode.Mountings.Any())
        {
            var firstMountingOptional = article.MountingOptionalsNode.Mountings.First();
            return dba.GetMountingTypeName(firstMountingOptional.MountingType, firstMountingOptional.LandenoDefined, langId, false);
        }
        return string.Empty;
    }

    private string GetIp(Article article, int langId)
    {
        // Only the first design category with NodeSubType 25 is used, and its localized name gets
        // the IP prefix, so a name of 44 gives IP44. A missing category or a blank name gives an
        // empty string.
        var ip = article.DesignCategories.FirstOrDefault(dc => dc.NodeSubType == 25)?.GetName(langId);

        if (!string.IsNullOrEmpty(ip))
            return "IP" + ip;

        return string.Empty;
    }

    /// <summary>
    /// Each lookup runs two queries and yields 0 when the attribute or its value is missing, so a
    /// zero factor makes the matching shape test below fail.
    /// </summary>
    private string GetDimensions(Article article)
    {
        var length = GetNumericLumSearchInfo(article.ID, "4ff360bf30b2442ea7046b50ac672eb3");
        var width = GetNumericLumSearchInfo(article.ID, "f541a542d25944b695e494d970e1c7d9");
        var height = GetNumericLumSearchInfo(article.ID, "3e76e2c678d54090ad506d147a37df5e");
        var diameter = GetNumericLumSearchInfo(article.ID, "9e40b171b6f840afa4bb35c3de401aa3");

        // Cylinder wins when both tests pass. Example: height 0.25 and diameter 0.5 give
        // 500x500x250 plus the millimetre unit, whatever length and width are. If neither shape is
        // complete, GetPreformatedDimensions supplies the text.
        var cylinder = (height * diameter) > 0;
        var rectangle = (height * length * width) > 0;

        if (cylinder || rectangle)
        {
            return FormatDimensions(length, width, height, diameter, cylinder);
        }
        return GetPreformatedDimensions(article);
    }

    private File GetLdc(Article article)
    {
        // Throws when no LEO or no LDC ID is found; CreatePdfArticle catches it.
        var leo = GetLeo(article);
        var ldcId = GetLdcId(leo);
        return dba.GetFile(ldcId, true, false);
    }

    private LEO GetLeo(Article article)
    {
        // LEOs of all data items are pooled, and the first non-emergency one is preferred, else
        // the first of any kind. With no LEOs at all, First throws InvalidOperationException.
        var leos = GetDataItems(article).SelectMany(d => d.LEOList).ToArray();

        if (leos.Any(l => !l.LightEmittingSurface.Emergency))
            return leos.First(l => !l.LightEmittingSurface.Emergency);
        return leos.First();
    }

    /// <summary>
    /// Lamp-side sources are tried only when the surface allows override, in this order: the
    /// equipment from GetEquipment, the main lamp, a file found in the main module, then the first
    /// optional lamp with its own file. Each of these needs its equipment's override flag. If none
    /// yields an ID, or override is off, the surface's LDC is used, and with no LDC the method
    /// throws.
    /// </summary>
    private int GetLdcId(LEO leo)
    {
        if (leo.LightEmittingSurface.LampCanOverridePhotometry)
        {
            var equipment = GetEquipment(leo);
            if (equipment != null && equipment.LampCanOverridePhotometry && equipment.PhotometryFile != null)
            {
                return equipment.PhotometryFile.ID;
            }
            else if (leo.LampData != null && leo.LampData.Equip.LampCanOverridePhotometry && leo.LampData.Lamp != null && leo.LampData.Lamp.PhotometryFile != null)
            {
                return leo.LampData.Lamp.PhotometryFile.ID;
            }
            else if (leo.LampData != null && leo.LampData.Module != null && leo.LampData.Equip.LampCanOverridePhotometry && leo.LightEmittingSurface.LampCanOverridePhotometry)
            {
                int ldcId = GetLdcIdFromModule(leo.LampData.Module);
                // 0 means the module held no matching file, so the search goes on to the optional
                // lamps.
                if (ldcId > 0)
                {
                    return ldcId;
                }
            }
            foreach (var l in leo.LampDataOptionals)
            {
                if (l.Equip.LampCanOverridePhotometry && l.Lamp != null && l.Lamp.PhotometryFile != null)
                {
                    return l.Lamp.PhotometryFile.ID;
                }
            }
        }
        if (leo.LightEmittingSurface != null && leo.LightEmittingSurface.LDC != null)
        {
            return leo.LightEmittingSurface.LDC.ID;
        }
        throw new Exception("No LDC found.");
    }

    private Equipment? GetEquipment(LEO leo)
    {
        // LampData's equipment replaces the optional one when both exist; the result is null only
        // when there is neither.
        Equipment equipment = null;
        if (leo.LampDataOptionals != null)
        {
            // Sorting reorders leo.LampDataOptionals in place, even when LampData wins, so later
            // reads of the same list, such as First in GetLampFluxFromLeo, see the sorted order.
            leo.LampDataOptionals.Sort();
            if (leo.LampDataOptionals.Count > 0)
            {
                equipment = leo.LampDataOptionals[0].Equip;
            }
        }
        if (leo.LampData != null)
        {
            equipment = leo.LampData.Equip;
        }
        return equipment;
    }

    /// <summary>
    /// Returns the ID of the first file with NodeSubType 3, or 0. Subtype 32 searches
    /// PhotometricGeometry items on the module itself, and subtype 33 searches every geometry of
    /// every channel. After those, and for any other subtype, channel geometries that are Equipment
    /// or LampGeometry are searched, with Files null-checked only there.
    /// </summary>
    private static int GetLdcIdFromModule(Module module)
    {
        if (module == null)
            return 0;
        if (module.NodeSubType == 32)
        {
            foreach (var geometry in module.Geometries)
            {
                if (geometry is PhotometricGeometry)
                {
                    foreach (var file in geometry.Files)
                    {
                        if (file.NodeSubType == 3)
                        {
                            return file.ID;
                        }
                    }
                }
            }
        }
        else if (module.NodeSubType == 33)
        {
            foreach (var channel in module.Channels)
            {
                foreach (var geometry in channel.Geometries)
                {
                    foreach (var file in geometry.Files)
                    {
                        if (file.NodeSubType == 3)
                        {
                            return file.ID;
                        }
                    }
                }
            }
        }
        if (module.Channels == null)
            return 0;
        foreach (var channel in module.Channels)
        {
            foreach (var geometry in channel.Geometries)
            {
                if (geometry is Equipment && geometry.Files != null)
                {
                    foreach (var file in geometry.Files)
                    {
                        if (file.NodeSubType == 3)
                        {
                            return file.ID;
                        }
                    }
                    // Skips the LampGeometry test for a geometry already searched as Equipment.
                    continue;
                }
                if (geometry is LampGeometry && geometry.Files != null)
                {
                    foreach (var file in geometry.Files)
                    {
                        if (file.NodeSubType == 3)
                        {
                            return file.ID;
                        }
                    }
                }
            }
        }
        return 0;
    }

    /// <summary>
    /// Throws as GetLeo does when the article has no LEO. A result of 0 leaves the chart's
    /// OtherFlux unset in PictureRepository.
    /// </summary>
    private int GetEquipmentFlux(Article article)
    {
        var leo = GetLeo(article);
        var equipment = GetEquipment(leo);
        // Convert.ToInt32 rounds half to even before multiplying. For example, 1250.6 lm with 2
        // lamps gives 1251 × 2 = 2502. Without lamp data there is no equipment and no lamp flux: 0.
        return Convert.ToInt32(GetLampFluxFromLeo(leo)) * (equipment?.NoLamps ?? 0);
    }

    /// <summary>
    /// Order: the main lamp's flux, else the summed lamp flux of the main module's channels, with
    /// no channel lamp counts applied (channels with 100 and 150 lm give 250). If LampData is null
    /// or has neither, the first optional lamp's flux is used, else 0.
    /// </summary>
    private double GetLampFluxFromLeo(LEO leo)
    {
        if (leo.LampData != null)
        {
            if (leo.LampData.Lamp != null)
            {
                return leo.LampData.Lamp.LampData.Flux;
            }
            if (leo.LampData.Module != null)
            {
                return leo.LampData.Module.Channels.Sum(c => c.Lamp.LampData.Flux);
            }
        }
        return leo.LampDataOptionals.Any() ? leo.LampDataOptionals.First().Lamp.LampData.Flux : 0;
    }

    /// <summary>
    /// Metres become millimetres without rounding and are formatted with the current culture; a
    /// cylinder repeats the diameter for both footprint sides.
    /// </summary>
    private string FormatDimensions(double length, double width, double height, double diameter, bool isCylinder)
    {
        return isCylinder
            ? $"{diameter * 1000}x{diameter * 1000}x{height * 1000} {Translations.MillimeterUnit}"
            : $"{length * 1000}x{width * 1000}x{height * 1000} {Translations.MillimeterUnit}";
    }

    private string GetPreformatedDimensions(Article article)
    {
        var dimensionsString = GetFirstDataItemWithLeoSizeInMilliMeter(article);
        var hasDimensions = !string.IsNullOrWhiteSpace(dimensionsString);

        // Empty unless GetDataItems returns exactly one item, even when a size string exists.
        return GetDataItems(article).Count == 1 && hasDimensions ? dimensionsString + " " + Translations.MillimeterUnit : string.Empty;
    }

    private string GetFirstDataItemWithLeoSizeInMilliMeter(Article article)
    {
        // Metres become millimetres and are rounded with Math.Round's default half-to-even rule
        // (12.5 gives 12); any axis at or below 0 then becomes 1. Output order is Y, X, Z: X 0.6,
        // Y 1.2 and Z 0.05 m give 1200x600x50.
        var size = article.GetFirstDataItemWithLeoDimensionsInMeter() * 1000;
        size.X = Math.Round(size.X, 0);
        size.Y = Math.Round(size.Y, 0);
        size.Z = Math.Round(size.Z, 0);
        if (size.X <= 0)
            size.X = 1;
        if (size.Y <= 0)
            size.Y = 1;
        if (size.Z <= 0)
            size.Z = 1;

        return $"{size.Y}x{size.X}x{size.Z}";
    }

    private double GetNumericLumSearchInfo(int articleNodeId, string replicationId)
    {
        // 0 means no attribute has this replication ID, so the value query is skipped and 0
        // returned, as it is when the article has no value row. Only the first row is read, parsed
        // with the invariant culture; a DBNull value throws InvalidCastException, which reaches
        // CreatePdfArticle's catch.
        var attributeId = GetAttributeIdFromReplicationId(replicationId);

        if (attributeId != 0)
        {
            var query = "SELECT SingleValue FROM LS_AttributeValues WHERE ArticleNodeID = [ArticleNodeID:] AND AttributeID = [AttributeID:]";
            var parameters = new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();
            // The bracketed placeholders in the query text are bound by these parameter names.
            parameters.Add(new OleDatabaseCommandParameter("[ArticleNodeID:]", System.Data.OleDb.OleDbType.Integer, articleNodeId));
            parameters.Add(new OleDatabaseCommandParameter("[AttributeID:]", System.Data.OleDb.OleDbType.Integer, attributeId));

            using var datatable = dba.ExecuteDBQuery(query, parameters, false)!;
            if (datatable.Rows.Count > 0)
            {
                return Convert.ToDouble(datatable.Rows[0][0], CultureInfo.InvariantCulture);
            }
        }

        return 0;
    }

    private int GetAttributeIdFromReplicationId(string replicationId)
    {
        var query = "SELECT AttributeID FROM LS_Attribute WHERE ReplicationID = [ReplicationID:]";
        var parameters = new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();
        parameters.Add(new OleDatabaseCommandParameter("[ReplicationID:]", System.Data.OleDb.OleDbType.VarChar, replicationId));

        using var datatable = dba.ExecuteDBQuery(query, parameters, false)!;
        if (datatable.Rows.Count > 0)
        {
            // Only the first matching attribute row is used.
            return Convert.ToInt32(datatable.Rows[0][0]);
        }

        return 0;
    }

    private List<PdfEquipment> GetEquipment(Article article, int langId)
    {
        var pdfEquipmentList = new List<PdfEquipment>();
        var lampData = article.GetLampData();
        // The total, not the number of entries built, sets the layout of every entry and decides
        // whether the trailing extra entry is added.
        var equipmentCount = lampData.Count;

        foreach (var lampDataItem in lampData)
        {
            // At most ten entries are built. Items with neither lamp nor module add nothing but
            // still count toward equipmentCount.
            if (pdfEquipmentList.Count == 10)
                break;
            if (lampDataItem.Lamp != null)
                pdfEquipmentList.Add(GetEquipmentForLamp(lampDataItem, langId, equipmentCount, article));
            else if (lampDataItem.Module != null)
                pdfEquipmentList.Add(GetEquipmentForModule(lampDataItem, langId, equipmentCount, article));
        }
        // Twelve lamp data items give ten entries plus one blank PdfEquipment, eleven in all.
        if (equipmentCount > 10)
        {
            pdfEquipmentList.Add(new PdfEquipment());
        }
        return pdfEquipmentList;
    }

    private PdfEquipment GetEquipmentForLamp(LampData lampData, int langId, int equipmentCount, Article article)
    {
        var lamp = lampData.Lamp;
        var lampName = GetLdiName(() => lamp.GetName(langId), () => lamp.GetName(0));

        var pdfEquipment = new PdfEquipment();
        var equipment = lampData.Equip;
        var emergencySuffix = IsEmergency(equipment, article) ? " (" + Translations.EmergencyLightingOnly + ")" : "";

        pdfEquipment.Name = $"{equipment.NoLamps}x {lampName}{emergencySuffix}";
        // Power is the equipment's TotalLoad, not scaled by lamp count, while flux is rounded per
        // lamp and then scaled: 2 lamps of 1800.4 lm give 3600lm, and a TotalLoad of 35.456 gives
        // 35.46W. Articles with more than five items get one line joined by " | ", others get
        // CRLF-separated lines.
        var power = Math.Round(equipment.TotalLoad, 2);
        var flux = Math.Round(lamp.LampData.Flux);
        if (equipmentCount > 5)
        {
            if (!string.IsNullOrEmpty(lamp.LampData.ColorTemperature))
            {
                // The colour temperature is lower-cased and every k is removed before one K is
                // appended, so 3000K and 3000k both print as 3000K.
                pdfEquipment.TechnicalInfo = $"{power}W | {equipment.NoLamps * flux}lm | {lamp.LampData.ColorTemperature.ToLower().Replace("k", "")}K";
            }
            else
            {
                pdfEquipment.TechnicalInfo = $"{power}W | {equipment.NoLamps * flux}lm";
            }
        }
        else
        {
            if (!string.IsNullOrEmpty(lamp.LampData.ColorTemperature))
            {
                pdfEquipment.TechnicalInfo = $"{power}W \r\n{equipment.NoLamps * flux}lm \r\n{lamp.LampData.ColorTemperature.ToLower().Replace("k", "")}K";
            }
            else
            {
                pdfEquipment.TechnicalInfo = $"{power}W \r\n{equipment.NoLamps * flux}lm";
            }
        }

        return pdfEquipment;
    }

    private PdfEquipment GetEquipmentForModule(LampData lampData, int langId, int equipmentCount, Article article)
    {
        var module = lampData.Module;
        var moduleName = GetLdiName(() => module.GetName(langId), () => module.GetName(0));

        var pdfEquipment = new PdfEquipment();
        var equipment = lampData.Equip;
        var emergencySuffix = IsEmergency(equipment, article) ? " (" + Translations.EmergencyLightingOnly + ")" : "";
        pdfEquipment.Name = $"{equipment.NoLamps}x {moduleName}{emergencySuffix}";
        // Unlike the lamp case, power is also scaled by the lamp count. Flux sums channel lamp
        // counts times lamp flux, is rounded once and then scaled: channels of 1×500 and 2×250.4
        // lm give 1001, so 2 modules show 2002lm.
        var power = Math.Round(GetModulePower(module), 2);
        var flux = Math.Round(module.Channels.Sum(c => c.Equipment.NoLamps * c.Lamp.LampData.Flux));

        if (equipmentCount > 5)
        {
            pdfEquipment.TechnicalInfo = $"{equipment.NoLamps * power}W | {equipment.NoLamps * flux}lm";
        }
        else
        {
            pdfEquipment.TechnicalInfo = $"{equipment.NoLamps * power}W \r\n{equipment.NoLamps * flux}lm";
        }

        return pdfEquipment;
    }

    private bool IsEmergency(Equipment equipment, Article article)
    {
        // Walks every LEO in order, checking its main LampData before its optionals, and returns
        // the emergency flag of the first LEO whose equipment ID matches; no match means not
        // emergency.
        foreach (var leo in GetDataItems(article).SelectMany(d => d.LEOList))
        {
            if (leo.LampData != null && leo.LampData.Equip.ID == equipment.ID)
            {
                return leo.LightEmittingSurface.Emergency;
            }
            if (leo.LampDataOptionals.Any())
            {
                foreach (var lampData in leo.LampDataOptionals)
                {
                    if (lampData.Equip.ID == equipment.ID)
                    {
                        return leo.LightEmittingSurface.Emergency;
                    }
                }
            }
        }
        return false;
    }

    private double GetModulePower(Module module)
    {
        // A positive TotalLoad is used as it is; 0 or less falls back to summing channel lamp
        // count times lamp power.
        if (module.TotalLoad > 0)
            return module.TotalLoad;
        return module.Channels.Sum(c => c.Equipment.NoLamps * c.Lamp.LampData.Power);
    }

    private string GetLdiName(Func<string> value, Func<string> fallback)
    {
        // The fallback, language 0 at every call site, is evaluated only when the first value is
        // null, empty or whitespace, and it is returned even if it is blank too.
        var result = value.Invoke();
        if (string.IsNullOrWhiteSpace(result))
        {
            return fallback.Invoke();
        }
        return result;
    }
}
