/*
 * Drives the COM classes through their type-library interfaces. The SLD command builds a bundle
 * from ULD files and a host-built product, edits products and operations, then saves, clears and
 * reloads it through LoadFile and LoadURL, printing it after each stage. The plug-in command
 * checks, deletes and rechecks files. Try prints a WrappedCOMException as a refusal, so the run
 * goes on.
 */
using System.Collections;
using Landeno.Ralneren.LuminaireDataTools;
using Landeno.Ralneren.UnifiedLuminaireData;
using M3DToolBoxLegacy.Impl.Exceptions;
using UnifiedLuminaireDataTools.Impl;

// Plays the host program RalneRen: creates 003's COM classes and calls them through its type library.
static class ComHelperCommands
{
    [Command("com-sld", "<out.sld> <a.uld> <b.uld>...  (SLD bundle: add, replace, remove, operations, save, load; the first file is also passed as a Product)")]
    static void Sld(string[] args)
    {
        ISLDHelper2 sld = new SLDHelperClass();
        // An empty path is tried after the real files, so the output also shows how AddULDFile
        // handles it.
        foreach (var file in args[1..].Append(""))
            Try($"AddULDFile '{file}'", () => sld.AddULDFile(file));
        // The host's own luminaire: the first file's, manufacturer in lower case, with the same article id.
        var uld = new UldProduct();
        uld.LoadFile(args[1]);
        (uld.Manufacturer, uld.Texts[0].ArticleName) = (uld.Manufacturer.ToLowerInvariant(), "passed by the host");
        Try($"AddProduct '{uld.Manufacturer}' id {uld.ArticleId}", () => sld.AddProduct(new ProductClass(uld)));
        Print(sld);

        // Products is a plain IEnumerable cast to Product; ids[^1] is the last product listed.
        var ids = ((IEnumerable)sld.Products).Cast<Product>().Select(x => x.UldProduct.ArticleId).ToArray();
        sld.RemoveProduct(ids[^1]);
        (sld.Manufacturer, sld.Description) = (uld.Manufacturer, "Bundle made by the host");
        sld.AddSLDOperation(ids[0], tagSLDOperation.SLDOP_ADD_ALWAYS);
        sld.AddSLDOperation(4711, tagSLDOperation.SLDOP_REMOVE);
        Console.WriteLine($"removed product {ids[^1]}; manufacturer and description set; operations added for {ids[0]} and 4711");
        Print(sld);
        sld.AddSLDOperation(ids[0], tagSLDOperation.SLDOP_ADD_IF_NEWER);
        sld.RemoveSLDOperation(4711);
        Console.WriteLine($"operation for {ids[0]} changed, the one for 4711 removed");
        Print(sld);

        sld.SaveFile(args[0]);
        sld.Clear();
        Console.WriteLine($"saved {args[0]}, cleared");
        Print(sld);
        sld.LoadFile(args[0]);
        Console.WriteLine("LoadFile:");
        Print(sld);
        sld.Clear();
        // The bundle is cleared first, so LoadURL, given the same local path, starts from an empty
        // bundle as LoadFile did.
        sld.LoadURL(args[0], 0, 0);
        Console.WriteLine("LoadURL:");
        Print(sld);
        // A ULD file instead of an SLD is passed to LoadURL last, wrapped in Try so that a refusal
        // gets printed.
        Try($"LoadURL '{args[1]}'", () => sld.LoadURL(args[1], 0, 0));
    }

    [Command("com-plugin", "<file>...  (PlugInHelper: exists, delete, exists again; RalneRen installed and running)")]
    static void PlugIn(string[] args)
    {
        IPlugInHelper helper = new PlugInHelperClass();
        foreach (var file in args)
            Console.WriteLine($"'{file}': exists {helper.FileExists(file)}, deleted {helper.DeleteFile(file)}, exists {helper.FileExists(file)}");
        Try("IsRalneRenInstalled", () => Console.WriteLine($"installed {helper.IsRalneRenInstalled()}"));
        Console.WriteLine($"RalneRen running: {helper.IsRalneRenRunning()}");
    }

    static void Print(ISLDHelper2 sld)
    {
        Console.WriteLine($"  SLD {sld.SLDVersion}, manufacturer '{sld.Manufacturer}', description '{sld.Description}'");
        foreach (Product p in (IEnumerable)sld.Products)
            Console.WriteLine($"  product {p.UldProduct.ArticleId}: {p.UldProduct.Manufacturer} | {p.UldProduct.Texts[0].ArticleName}");
        foreach (ISLDOperation2 op in (IEnumerable)sld.SLDOperations)
        {
            string product;
            // Reading an operation's product can raise WrappedCOMException; its message is then
            // printed in place of the article name.
            try { product = ((Product)op.Product).UldProduct.Texts[0].ArticleName; }
            catch (WrappedCOMException e) { product = e.Message; }
            Console.WriteLine($"  operation {op.ArticleID}: type {(tagSLDOperation)op.OperationType}, status {op.Status}, product: {product}");
        }
    }

    static void Try(string call, Action action)
    {
        try
        {
            action();
            Console.WriteLine($"{call}: done");
        }
        catch (WrappedCOMException e)
        {
            // Prints the message, then the inner exception's type and message when there is one,
            // and the HRESULT as eight hex digits.
            Console.WriteLine($"{call}: refused, {e.Message}{(e.InnerException is { } inner ? $" ({inner.GetType().Name}: {inner.Message})" : "")}, HRESULT 0x{e.HResult:X8}");
        }
    }
}
