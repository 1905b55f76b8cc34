/*
 * Console commands around ULD products: detecting file types, creating products from a path, bytes
 * or a locally served URL, filling an empty product from photometry, evaluating intensity and
 * luminance, exporting polar diagrams and LDT files, validating, mapping manufacturer names, and
 * converting between URL and local-path forms. Most commands load the file through UldCreator and
 * use the first light-emitting object of the first data item, so a product without one throws on
 * indexing. Print shows the stored checksum beside a freshly calculated one.
 */
using Landeno.PhotometrySuite.Charts.Abstractions.GfxBase;
using Landeno.PhotometrySuite.Core.Enums;
using Landeno.PhotometrySuite.Import.Enums;
using Landeno.PhotometrySuite.Import.Parser;
using LuminaireDataTools.Abstracts;
using LuminaireDataTools.Impl;
using Stubs;
using UnifiedLuminaireDataTools.Abstract;
using UnifiedLuminaireDataTools.Abstract.Sld;
using InterpolationType = UnifiedLuminaireDataTools.Abstract.Photometry.InterpolationType;

static class LuminaireDataCommands
{
    [Command("uld-filetype", "<file>...  (by path, and by content when the file exists)")]
    static void FileType(string[] args)
    {
        foreach (var file in args)
        {
            // Detection by content runs only for existing files; for other files '-' is printed,
            // while detection by path still works on the name alone.
            var byContent = File.Exists(file) ? FileHelper.DefaultInstance.GetFileType(File.ReadAllBytes(file)).ToString() : "-";
            Console.WriteLine($"{file}: path {FileHelper.DefaultInstance.GetFileType(file)}, bytes {byContent}");
        }
    }

    [Command("uld-create", "<file> [path|bytes|url] [out.uld]  (url: served from 127.0.0.1)")]
    static void Create(string[] args)
    {
        var creator = UldCreator.DefaultInstance;
        var mode = args.Length > 1 ? args[1] : "path";
        IProduct product;
        if (mode == "url")
        {
            // The server serves the file's own directory and stays up until the end of this block,
            // so CreateFromUrl has to finish inside it.
            using var server = new FileServer(Path.GetDirectoryName(Path.GetFullPath(args[0]))!);
            var url = new Uri(server.Address, Path.GetFileName(args[0])).ToString();
            Console.WriteLine($"from {url}");
            product = creator.CreateFromUrl(url);
        }
        else
        {
            // Any mode other than url and bytes, including a misspelled one, reads by path.
            product = mode == "bytes" ? creator.CreateFromSafeArray(File.ReadAllBytes(args[0])) : creator.CreateFromFile(args[0]);
        }

        // An SLD bundle is only summarised; the ULD steps below need a single product.
        if (product is ISldProduct sld)
        {
            Console.WriteLine($"SLD {sld.Version}, {sld.Products.Count} products");
            return;
        }

        // A product that is neither SLD nor ULD makes this cast throw.
        var uld = (IUldProduct)product;
        Print(uld);
        if (args.Length > 2)
        {
            // Saving the product and loading the saved file through the creator shows whether
            // values, the checksum included, survive the ULD text round trip.
            uld.SaveFile(args[2]);
            var loaded = (IUldProduct)creator.CreateFromFile(args[2]);
            Console.WriteLine($"saved {args[2]} and loaded again:");
            Print(loaded);
        }
    }

    [Command("uld-enrich", "<file.ldt|file.ies>  (an empty ULD filled from the photometry)")]
    static void Enrich(string[] args)
    {
        // The lines below index DataItems[0] and LightEmittingObjs[0] whatever TryEnrichProduct
        // returns, so they rely on the empty product having one of each.
        var product = UldCreator.DefaultInstance.CreateEmptyUld();
        Console.WriteLine($"enriched: {UldCreator.DefaultInstance.TryEnrichProduct(product, args[0])}");
        var item = product.DataItems[0];
        var leo = item.LightEmittingObjs[0];
        var po = leo.PhotometricObject!;
        Console.WriteLine($"{product.Manufacturer} | {product.Texts[0].ArticleName} | {product.Texts[0].ArticleNo} | id {product.ArticleId} | {product.CreatorFlag}");
        Console.WriteLine($"data item {item.Shape} {item.Size.X} x {item.Size.Y} x {item.Size.Z} m, rotation X {item.Rotation.X}");
        Console.WriteLine($"LEO {leo.Name}: {leo.Shape2D} {leo.Size.X} x {leo.Size.Y} m at Z {leo.Position.Z} m, {leo.DistType}, heights C0..C270 {leo.HeightC0} {leo.HeightC90} {leo.HeightC180} {leo.HeightC270} m, absolute {leo.IsAbsolutePhotometry}");
        foreach (var lamp in leo.LampDatas)
            Console.WriteLine($"lamp: {lamp.NoLamps} x {lamp.Texts[0].Name}, {lamp.TotalFlux} lm, {lamp.Texts[0].Color}, CRI {lamp.ColorIndex}, {lamp.TotalLoad} W");
        Console.WriteLine($"symmetry {po.Symmetry}, increments C {po.CIncrement} G {po.GIncrement}, eta below {po.EtaBelow:F1} % above {po.EtaAbove:F1} % total {po.Eta:F1} %");
        Console.WriteLine($"direct ratios {string.Join(" ", po.DirectRatios.Select(x => x.ToString("F3")))}");
    }

    [Command("uld-intensity", "<file> <c> <g> [flux]  (degrees; flux in lm for the LEO luminance)")]
    static void Intensity(string[] args)
    {
        var product = (IUldProduct)UldCreator.DefaultInstance.CreateFromFile(args[0]);
        var leo = product.DataItems[0].LightEmittingObjs[0];
        // These two parse with the current culture, unlike the invariant parsing in the other
        // command files, so the decimal separator follows the system locale.
        var (c, g) = (double.Parse(args[1]), double.Parse(args[2]));
        var calculator = CalculatorFactory.DefaultInstance.CreatePhotometryCalculator(leo.PhotometricObject!);
        // Each interpolation type runs through both the current and the legacy methods, so their
        // results can be compared side by side.
        foreach (var type in new[] { InterpolationType.Linear, InterpolationType.CubicSpline })
        {
            Console.WriteLine($"{type}: intensity {calculator.GetIntensityDegree(c, g, type):F5}, legacy {calculator.GetIntensityDegreeLegacy(c, g, type):F5}; " +
                $"luminance {calculator.GetLuminanceDegree(c, g, type):F3}, legacy {calculator.GetLuminanceDegreeLegacy(c, g, type):F3}");
        }

        // Without a fourth argument, 1000 is used as the flux.
        var flux = args.Length > 3 ? double.Parse(args[3]) : 1000;
        var leoCalculator = CalculatorFactory.DefaultInstance.CreateLeoCalculator(leo);
        Console.WriteLine($"LEO luminance (legacy) at {flux} lm: {leoCalculator.CalculateLuminanceDegreeLegacy(c, g, flux):F3}");
        // Only the non-legacy LEO luminance is wrapped: any exception it throws is printed by type
        // and message, and the command still ends normally.
        try
        {
            leoCalculator.CalculateLuminanceDegree(c, g, flux);
        }
        catch (Exception e)
        {
            Console.WriteLine($"LEO luminance: {e.GetType().Name}: {e.Message}");
        }
    }

    [Command("uld-polar", "<file> <Svg|Png|Jpeg|Xaml|Eps> <size> <out>")]
    static void Polar(string[] args)
    {
        var product = (IUldProduct)UldCreator.DefaultInstance.CreateFromFile(args[0]);
        // The format name must match a GfxFormat member exactly, because Enum.Parse is
        // case-sensitive here; the size is parsed as an integer.
        var bytes = Exporter.DefaultInstance.CreatePolarDiagram(product.DataItems[0].LightEmittingObjs[0].PhotometricObject!, int.Parse(args[2]), Enum.Parse<GfxFormat>(args[1]));
        File.WriteAllBytes(args[3], bytes);
        Console.WriteLine($"{args[3]}: {bytes.Length} bytes");
    }

    [Command("uld-ldt", "<file> <out.ldt>  (LDT from the ULD photometric object, read back by the parser)")]
    static void Ldt(string[] args)
    {
        var product = (IUldProduct)UldCreator.DefaultInstance.CreateFromFile(args[0]);
        File.WriteAllBytes(args[1], Exporter.DefaultInstance.CreateLdtFile(product.DataItems[0].LightEmittingObjs[0].PhotometricObject!));
        // The written LDT is read back with the same parser settings as the isolux command, so the
        // printed geometry and angles show what the export kept.
        var m = new PhotometryParser(LorReturnMode.Fallback).Parse(args[1], Validate.None, false, 0.05).ReadModel;
        Console.WriteLine($"{args[1]}: {m.Manufacturer} | {m.ProductName} | {m.ProductNumber} | {m.Length} x {m.Width} x {m.Height} mm, {m.Geometry}");
        Console.WriteLine($"symmetry {m.Leos[0].LdtSymmetry}, C [{string.Join(" ", m.Leos[0].CAngles)}], G [{string.Join(" ", m.Leos[0].GAngles)}]");
        Console.WriteLine($"I [{string.Join(" ", m.Leos[0].IValues)}]");
    }

    [Command("uld-validate", "<file> [creator flag]  (save/offer validation, then send to project and database)")]
    static void ValidateProduct(string[] args)
    {
        var product = (IUldProduct)UldCreator.DefaultInstance.CreateFromFile(args[0]);
        if (args.Length > 1)
            product.CreatorFlag = Enum.Parse<UldCreatorFlag>(args[1]);
        Console.WriteLine($"{product.Manufacturer}, {product.CreatorFlag}: valid to save {ProductValidator.DefaultInstance.IsProductValidToSaveFile(product)}, to offer {ProductValidator.DefaultInstance.IsProductValid(product)}");
        // SendToProject and SendToDatabase run in that order inside one interpolated string.
        Console.WriteLine($"send to project: {UldCreator.DefaultInstance.SendToProject(product)}, to database: {UldCreator.DefaultInstance.SendToDatabase(product)}");
    }

    [Command("uld-manufacturer", "<name>...  (alias mapping; ULD export profile)")]
    static void Manufacturer(string[] args)
    {
        foreach (var name in args)
            Console.WriteLine($"{name} -> {PluginHelper.DefaultInstance.GetCorrectManufacturerName(name)}");
        Console.WriteLine($"ULD export enabled: {RalnerenProfile.DefaultInstance.IsUldExportEnabled()}; RalneRen running: {PluginHelper.DefaultInstance.IsRalnerenRunning()}");
    }

    [Command("uld-paths", "<path-or-url>... [--download file]  (URL and local-path forms; a served file downloaded and saved as a temporary file)")]
    static void Paths(string[] args)
    {
        var helper = FileHelper.DefaultInstance;
        var download = Array.IndexOf(args, "--download");
        // Arguments before --download are path forms to check; with no such switch, all arguments
        // are.
        foreach (var path in download < 0 ? args : args[..download])
        {
            var isUrl = helper.TryGetUrl(path, out var url);
            var isLocal = helper.TryGetLocalPath(path, out var local);
            Console.WriteLine($"{path}: url {isUrl} '{url}', local path {isLocal} '{local}'");
        }

        if (download < 0)
            return;
        // The argument right after --download names the file; if it is missing, this index throws.
        var file = Path.GetFullPath(args[download + 1]);
        using var server = new FileServer(Path.GetDirectoryName(file)!);
        // The download goes through the local server, so comparing it with the file's bytes checks
        // the transfer.
        var bytes = Downloader.DefaultInstance.Download(new Uri(server.Address, Path.GetFileName(file)).ToString());
        Console.WriteLine($"downloaded {bytes.Length} bytes, same as the file: {bytes.SequenceEqual(File.ReadAllBytes(file))}");
        // The temporary copy is examined only when saving it succeeds: its type is then detected
        // by path, it is deleted, and its existence is checked afterwards.
        if (helper.TryToSaveTemporary(bytes, out var saved))
            Console.WriteLine($"saved at {saved} ({helper.GetFileType(saved)}), deleted {helper.TryDelete(saved)}, exists {helper.Exists(saved)}");
    }

    static void Print(IUldProduct p)
    {
        // Print assumes a data item with at least one LEO that has a photometric object.
        var leo = p.DataItems[0].LightEmittingObjs[0];
        var po = leo.PhotometricObject!;
        // The checksum stored in the file and the one calculated now are printed together, so a
        // mismatch shows after a round trip.
        Console.WriteLine($"ULD {p.Manufacturer} | {p.Texts[0].ArticleName} | {p.Texts[0].ArticleNo} | id {p.ArticleId} | {p.CreatorFlag} | checksum {p.Checksum:X8} (calculated {p.CalculateChecksum():X8})");
        Console.WriteLine($"  data item {p.DataItems[0].Shape} {p.DataItems[0].Size.X} x {p.DataItems[0].Size.Y} x {p.DataItems[0].Size.Z} m; LEO {leo.Shape2D} {leo.Size.X} x {leo.Size.Y} m, {leo.LampDatas.Count} lamp(s)");
        Console.WriteLine($"  photometry {po.Symmetry}, C [{string.Join(" ", po.CAngles)}], G [{string.Join(" ", po.GAngles)}], eta {po.Eta:F1} %");
    }
}
