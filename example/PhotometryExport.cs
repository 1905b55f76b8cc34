/*
 * Builds structure objects by hand and passes them to the export import handlers. The geometry
 * command turns a keyword into case, LEO and mounting data, optionally with a parsed M3D
 * description, and prints the sizes the handler writes into a file model. The light-source command
 * loads channel, lamp and equipment data and shows which photometry file wins. The model command
 * loads the same bytes as M3D and as M4D and finds a data item by part name.
 */
using System.Text;
using Landeno.Infrastructure.Logging;
using Landeno.PhotometryExport.Import.Abstractions;
using Landeno.PhotometryExport.Import.Structure.Structure;
using Landeno.PhotometryExport.Model;
using M3DToolBox.Impl;
using Microsoft.Extensions.Logging;
using Structure;
using File = Structure.File;
using Override = Structure.StructureEnums.OverrideModelGeometryEnum;

static class PhotometryExportCommands
{
    /// <summary>
    /// One part with a case size and a single LEO named L1; it is also the first part of the
    /// default M4D text.
    /// </summary>
    private const string M3d = "M3D 1\nName=Part\nSize=0.6 0.15 0.08\nLeo=L1;Rectangle;False;0.55 0.12 0;0 0 0;0 0 0\n";

    /// <summary>
    /// Keywords outside the switch, including box, m3d and rectangular, take the default 0.6 x 0.15
    /// x 0.08 box case, where only box gets a rectangular LEO. For example, "wall" gives case shape
    /// 7, a 0.3 x 0.2 rectangular LEO and mounting type 4.
    /// </summary>
    [Command("pe-geometry", "<box|cylinder|wall|m3d|rectangular|undefined> [leoshape]  (009: case and LEO sizes of an article)")]
    static void Geometry(string[] args)
    {
        // Case shape numbers: 1 box, 4 cylinder, 7 flush wall; LEO shape 1 circle, 4 rectangle.
        var (shape3D, geo, leo, mounting) = args[0] switch
        {
            "cylinder" => (4, (0.2, 0.2, 0.1), (0.15, 0.15, 0.0, 1), 1),
            "wall" => (7, (0.35, 0.25, 0.05), (0.3, 0.2, 0.0, 4), 4),
            "undefined" => (0, (0.6, 0.15, 0.08), (0.5, 0.1, 0.0, 4), 1),
            _ => (1, (0.6, 0.15, 0.08), (0.5, 0.1, 0.0, args[0] == "box" ? 4 : 1), 1),
        };
        var surface = new LightEmittingSurface { SizeX = leo.Item1, SizeY = leo.Item2, SizeZ = leo.Item3, Shape2D = leo.Item4,
            OverrideModelGeometryEnum = args[0] == "rectangular" ? Override.Rectangular : Override.DoNotOverride };
        var theLeo = new LEO { LightEmittingSurface = surface };
        var dataItem = new DataItem { Geo = new() { Shape3D = shape3D, SizeX = geo.Item1, SizeY = geo.Item2, SizeZ = geo.Item3 }, LEOList = [theLeo] };
        var article = new Article { MountingNode = new() { RalnerenMountingType = mounting } };
        // For keywords other than m3d and rectangular, descr is null, so the null-conditional
        // skips loading and the handler gets no M3D description.
        var descr = args[0] is "m3d" or "rectangular" ? new M3dDescr() : null;
        descr?.LoadFile(Encoding.UTF8.GetBytes(M3d));
        var model = new PhotometryFileModel();
        try
        {
            new GeometryHandler().LoadGeometries(new StructureDto { Article = article, DataItem = dataItem, M3dDescr = descr }, theLeo, model,
                args.Length > 1 && args[1] == "leoshape");
        }
        catch (InvalidOperationException e)
        {
            // An InvalidOperationException from the handler is printed with the case shape number
            // and ends the command before any model field is read.
            Console.WriteLine($"case shape {shape3D}: {e.Message}");
            return;
        }

        Console.WriteLine($"case {model.CaseShape}: width {model.CaseWidth} length {model.CaseLength} height {model.CaseHeight} mm");
        Console.WriteLine($"LEO {model.LeoShape}: width {model.LeoWidth} length {model.LeoLength} mm");
    }

    /// <summary>
    /// Wraps text as a file's UTF-8 content, so the photometry chosen later can be named by
    /// decoding its bytes back.
    /// </summary>
    private static File F(string text) => new() { BinaryContent = Encoding.UTF8.GetBytes(text) };

    private static Lamp Lamp(string name, File? file) => new()
    {
        Names = { [0] = name }, LampTypeID = 7, PhotometryFile = file,
        LampData = new() { Flux = 1000, ColorTemperature = "3000K", ColorIndex = "80", ILCOS = "DSE", Power = 20 },
    };

    [Command("pe-lightsource", "  (009: channel, equipment and lamp into equipment models; C heights; photometry order)")]
    static void LightSource(string[] args)
    {
        var handler = new LightSourceHandler();
        var channel = new Channel { SortNo = 1, Lamp = Lamp("LED 1000 lm", F("channel lamp")), Equipment = new() { NoLamps = 3 } };
        var module = new Module { Names = { [0] = "Module" }, Channels = [channel], Infos = [new() { InformationTypeID = 36, NumericContent = 0 }] };
        var fileModel = new PhotometryFileModel();
        var set = new HashSet<PhotometryFileModel>();
        // The same channel goes in twice with one caller model and one set, but with fresh
        // equipment models and index lists of three and one entries. The print shows what ended up
        // in the set and what stayed in the caller's model.
        handler.LoadChannel(module, channel, new EquipmentModel(), fileModel, set, [1, 2, 3], 3);
        handler.LoadChannel(module, channel, new EquipmentModel(), fileModel, set, [4], 3);
        Console.WriteLine($"set: {set.Count} cloned file models, caller's model has {fileModel.EquipmentModels.Count} equipment models");
        foreach (var e in set.SelectMany(x => x.EquipmentModels))
            Console.WriteLine($"  channel: {e.LampName}, {e.LampFlux} lm, {e.TotalSystemPower} W, {e.NumberOfLightSources} sources, {e.ColorTemperature}, Ra {e.ColorRenderingIndex}, {e.IlcosDesignation}, type {e.LampType}");

        var lampData = new LampData { Lamp = Lamp("T5 28 W", F("lamp")), Equip = new() { NoLamps = 2, TotalLoad = 62, LampCanOverridePhotometry = true }, Module = module };
        var equipment = new EquipmentModel();
        handler.LoadLightSourceInformation(lampData, equipment);
        handler.LoadEquipmentInformation(lampData, equipment);
        Console.WriteLine($"  lamp data: {equipment.LampName}, {equipment.LampFlux} lm, {equipment.LampPower} W each, {equipment.TotalSystemPower} W total, {equipment.NumberOfLightSources} sources");

        // The surface sets only the C0 and C90 heights, so the printout also shows what
        // LoadCHeights writes for C180 and C270; the value 0.0123456 reveals any rounding or
        // scaling of C0.
        var leo = new LEO { LightEmittingSurface = new() { LampCanOverridePhotometry = true, LDC = F("surface"), HeightC0 = 0.0123456, HeightC90 = 0.02 } };
        handler.LoadCHeights(leo, fileModel);
        Console.WriteLine($"C heights: {fileModel.HeightC0} {fileModel.HeightC90} {fileModel.HeightC180} {fileModel.HeightC270} mm");
        // Each file holds its own label as text, so the decoded result names the source that won:
        // equipment, lamp, channel lamp or surface.
        string Chosen(LampData l) => Encoding.UTF8.GetString(handler.GetPhotometricData(leo, l));
        Console.WriteLine($"photometry with an equipment file: {Chosen(new LampData { Equip = new() { PhotometryFile = F("equipment") } })}");
        Console.WriteLine($"with a lamp file:                  {Chosen(lampData)}");
        Console.WriteLine($"with the first channel's file:     {Chosen(new LampData { Equip = lampData.Equip, Lamp = Lamp("no file", null), Module = module })}");
        Console.WriteLine($"lamp may not override:             {Chosen(new LampData { Equip = new(), Lamp = lampData.Lamp })}");
    }

    [Command("pe-model", "[file.m3d|file.m4d|-] [part]  (009: M3D/M4D descriptions from bytes; '-' reads unreadable bytes)")]
    static void Model(string[] args)
    {
        using var factory = LoggerFactory.Create(b => b.AddSimpleConsole());
        var handler = new ModelHandler(new MicrosoftLoggerFactory(factory));
        // With no argument, an M4D text is built from the header, the constant part and a second
        // part named Lens. "-" gives three fixed bytes, and any other argument is read as a file
        // path.
        var bytes = args.Length == 0 ? Encoding.UTF8.GetBytes("M4D 1\n" + M3d + "M3D 1\nName=Lens\nSize=0.1 0.1 0.02\n")
            : args[0] == "-" ? [0x4D, 0x33, 0x00] : System.IO.File.ReadAllBytes(args[0]);
        var m3d = handler.LoadM3DDescr(bytes, "example");
        var m4d = handler.LoadM4DDescr(bytes, "example");
        Console.WriteLine($"as M3D: {(m3d == null ? "null" : $"{m3d.Name}, case {m3d.DataItem?.Size.X} x {m3d.DataItem?.Size.Y} x {m3d.DataItem?.Size.Z} m")}");
        Console.WriteLine($"as M4D: {(m4d == null ? "null" : string.Join(", ", m4d.DataItems.Select(x => x.Name)))}");
        var part = args.Length > 1 ? args[1] : "Lens";
        var match = handler.GetMatchingDataItemDescr(m4d, part);
        Console.WriteLine($"data item for part '{part}': {(match == null ? "none" : $"{match.Name}, {match.DataItem?.Leos.Count ?? 0} LEOs")}");
    }
}
