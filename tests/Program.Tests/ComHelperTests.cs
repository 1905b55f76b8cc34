/*
 * Drives 003's COM helper classes through their COM interfaces. SLDHelperClass builds, saves and
 * reloads a bundle of ULD products from one manufacturer; PlugInHelperClass checks and deletes
 * files. Products come from UldCreator and are written to temp files via TempFile. Products and
 * Operations turn the untyped COM collections into tuples for comparison. Failures reach the
 * caller as WrappedCOMException, with the underlying exception as InnerException where there is
 * one.
 */
using System.Collections;
using Landeno.Ralneren.LuminaireDataTools;
using Landeno.Ralneren.UnifiedLuminaireData;
using LuminaireDataTools.Impl;
using M3DToolBoxLegacy.Impl.Exceptions;
using UnifiedLuminaireDataTools.Abstract;
using static Program.Tests.LuminaireDataTests;

namespace Program.Tests;

/// <summary>003's COM helpers called as the host program RalneRen calls them.</summary>
public class ComHelperTests
{
    private static IUldProduct Uld(string manufacturer, int articleId, string name = "")
    {
        var product = UldCreator.DefaultInstance.CreateEmptyUld();
        (product.Manufacturer, product.ArticleId, product.Texts[0].ArticleName) = (manufacturer, articleId, name);
        return product;
    }

    private static string UldFile(string manufacturer, int articleId)
    {
        var file = TempFile(".uld");
        Uld(manufacturer, articleId).SaveFile(file);
        return file;
    }

    private static (int Id, string Name)[] Products(ISLDHelper2 sld) =>
        ((IEnumerable)sld.Products).Cast<Product>().Select(x => (x.UldProduct.ArticleId, x.UldProduct.Texts[0].ArticleName)).ToArray();

    private static (int Id, int Type)[] Operations(ISLDHelper2 sld) =>
        ((IEnumerable)sld.SLDOperations).Cast<ISLDOperation2>().Select(x => (x.ArticleID, x.OperationType)).ToArray();

    [Fact]
    public void SldBundle_BuiltSavedAndLoadedBack()
    {
        ISLDHelper2 sld = new SLDHelperClass();
        sld.AddULDFile(UldFile("Zumtobel Lighting", 1));
        sld.AddULDFile(UldFile("Zumtobel Staff", 2));
        sld.AddULDFile(UldFile("zumtobel", 3));
        // Aliases and case meet in the normalised name, which the bundle takes.
        Assert.Equal("ZUMTOBEL", sld.Manufacturer);
        // "STAFF" counts as the same manufacturer. Article 1 already exists, so it is replaced and
        // moves to the end instead of appearing twice.
        sld.AddProduct(new ProductClass(Uld("STAFF", 1, "replaced")));
        sld.RemoveProduct(3);
        // Removing an article that is not in the bundle does nothing.
        sld.RemoveProduct(99);
        Assert.Equal([(2, ""), (1, "replaced")], Products(sld));

        (sld.Manufacturer, sld.Description) = ("Zumtobel", "Bundle");
        // An empty description is ignored: after loading, it still reads "Bundle".
        sld.Description = "";
        sld.AddSLDOperation(1, tagSLDOperation.SLDOP_ADD_ALWAYS);
        sld.AddSLDOperation(5, tagSLDOperation.SLDOP_REMOVE);
        // The second operation for article 1 replaces the first in place, so each article keeps
        // one entry.
        sld.AddSLDOperation(1, tagSLDOperation.SLDOP_ADD_IF_NEWER);
        Assert.Equal([(1, 3), (5, 1)], Operations(sld));
        sld.RemoveSLDOperation(5);
        // A new bundle reports version "1.0".
        Assert.Equal("1.0", sld.SLDVersion);

        var file = TempFile(".sld");
        sld.SaveFile(file);
        sld.Clear();
        Assert.Equal((0, 0, ""), (Products(sld).Length, Operations(sld).Length, sld.Manufacturer));
        // Both loaders read the same saved file; LoadURL also accepts a plain file path.
        foreach (var load in new Action[] { () => sld.LoadFile(file), () => sld.LoadURL(file, 0, 0) })
        {
            sld.Clear();
            load();
            Assert.Equal(("Zumtobel", "Bundle", "1.0"), (sld.Manufacturer, sld.Description, sld.SLDVersion));
            Assert.Equal([(2, ""), (1, "replaced")], Products(sld));
            var operation = Assert.Single(((IEnumerable)sld.SLDOperations).Cast<ISLDOperation2>());
            // Loaded operations start with status 0.
            Assert.Equal((1, 3, 0), (operation.ArticleID, operation.OperationType, operation.Status));
            // The operation's own product, not the bundle's first.
            Assert.Equal(1, ((Product)operation.Product).UldProduct.ArticleId);
        }
    }

    [Fact]
    public void SldBundle_RefusesWhatTheCodeRefuses()
    {
        ISLDHelper2 sld = new SLDHelperClass();
        var zumtobel = UldFile("Zumtobel", 1);
        sld.AddULDFile(zumtobel);
        // Once the first ULD fixes the manufacturer, another manufacturer is refused.
        var other = Assert.Throws<WrappedCOMException>(() => sld.AddULDFile(UldFile("Acme", 2)));
        Assert.Equal("A sld may only contains ULD from one manufacturer", other.Message);
        Assert.Throws<WrappedCOMException>(() => sld.AddProduct(new ProductClass(Uld("Acme", 1))));
        // The refused adds leave the bundle unchanged.
        Assert.Equal([(1, "")], Products(sld));
        Assert.Equal("Failed to load uld", Assert.Throws<WrappedCOMException>(() => sld.AddULDFile(TempFile(".uld"))).Message);
        Assert.Throws<WrappedCOMException>(() => sld.AddProduct(null!));
        // Each empty string is refused with an ArgumentException inside the COM wrapper.
        foreach (var call in new Action[] { () => sld.AddULDFile(""), () => sld.LoadFile(""), () => sld.SaveFile(""), () => sld.LoadURL("", 0, 0), () => sld.Manufacturer = "" })
            Assert.IsType<ArgumentException>(Assert.Throws<WrappedCOMException>(call).InnerException);

        // A ULD is no bundle: LoadURL refuses it, LoadFile skips it; the bundle stays.
        var uld = Assert.Throws<WrappedCOMException>(() => sld.LoadURL(zumtobel, 0, 0));
        Assert.Equal("Loading sld failed", uld.Message);
        Assert.IsType<InvalidDataException>(uld.InnerException);
        // LoadFile skips the ULD without error and keeps the products already loaded.
        sld.LoadFile(zumtobel);
        Assert.Equal([(1, "")], Products(sld));
        // For a TempFile path, LoadFile reports FileNotFoundException as the inner exception.
        Assert.IsType<FileNotFoundException>(Assert.Throws<WrappedCOMException>(() => sld.LoadFile(TempFile(".sld"))).InnerException);

        sld.AddSLDOperation(1, tagSLDOperation.SLDOP_REMOVE);
        // A remove operation has no product to return.
        Assert.Equal("Product has been removed", Assert.Throws<WrappedCOMException>(() => ((IEnumerable)sld.SLDOperations).Cast<ISLDOperation2>().Single().Product).Message);
        sld.AddSLDOperation(8, tagSLDOperation.SLDOP_ADD_ALWAYS);
        // Article 8 is not in the bundle, so its add operation finds no product.
        Assert.Equal("Operation has no product", Assert.Throws<WrappedCOMException>(() => ((IEnumerable)sld.SLDOperations).Cast<ISLDOperation2>().Last().Product).Message);
        // 9 is not a defined operation value.
        Assert.Equal("Unknown value", Assert.Throws<WrappedCOMException>(() => sld.AddSLDOperation(1, (tagSLDOperation)9)).Message);

        // Clear drops the manufacturer, so another one may start a new bundle.
        sld.Clear();
        sld.AddULDFile(UldFile("Acme", 2));
        // The manufacturer is stored in upper case, as with ZUMTOBEL above.
        Assert.Equal("ACME", sld.Manufacturer);
    }

    [Fact]
    public void PlugInHelper_FileExistsDeleteAndHost()
    {
        IPlugInHelper helper = new PlugInHelperClass();
        var file = UldFile("Acme", 1);
        // Tuple elements run left to right: the file exists, the delete succeeds, and the file is
        // gone.
        Assert.Equal((1, 1, 0), (helper.FileExists(file), helper.DeleteFile(file), helper.FileExists(file)));
        // Deleting a missing file succeeds; what File.Delete refuses gives 0.
        Assert.Equal((1, 0, 0), (helper.DeleteFile(file), helper.DeleteFile(Path.GetTempPath()), helper.DeleteFile("")));
        // With no RalneRen process running, the result is 0.
        Assert.Equal(0, helper.IsRalneRenRunning());
    }
}
