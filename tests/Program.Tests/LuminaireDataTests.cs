/*
 * Exercises the luminaire-data layer against the sample files in the output's data/photometry
 * folder. It covers file-type detection, building ULD products from paths, bytes and URLs,
 * enriching an empty product, the two intensity calculators, exports, and validation and dispatch
 * to a host. Tests that need a URL start a local FileServer over a directory and build addresses
 * from its Address. Scratch files get unique names from TempFile. The host is faked by Host, which
 * answers every request with one reply built from its constructor arguments and records the text
 * of any file it is sent. Validator and dispatcher outcomes therefore depend only on those
 * arguments and on the Profile switch.
 */
using System.Net.Http;
using DcfCommunication;
using DcfCommunication.Abstracts;
using Landeno.PhotometrySuite.Charts.Abstractions.GfxBase;
using Landeno.PhotometrySuite.Core.Enums;
using Landeno.PhotometrySuite.Import.Enums;
using Landeno.PhotometrySuite.Import.Parser;
using LuminaireDataTools.Abstracts;
using LuminaireDataTools.Impl;
using Stubs;
using UnifiedLuminaireDataTools.Abstract;
using UnifiedLuminaireDataTools.Abstract.Photometry;
using UnifiedLuminaireDataTools.Abstract.Sld;
using UnifiedLuminaireDataTools.Impl.Sld;
using InterpolationType = UnifiedLuminaireDataTools.Abstract.Photometry.InterpolationType;
using LdtSymmetry = UnifiedLuminaireDataTools.Abstract.Photometry.LdtSymmetry;

namespace Program.Tests;

public class LuminaireDataTests
{
    /// <summary>
    /// Shared default creator. Every test goes through it, except where a validator or dispatcher
    /// is built by hand around a fake host.
    /// </summary>
    private static readonly IUldCreator Creator = UldCreator.DefaultInstance;

    /// <summary>
    /// Resolves a sample file copied next to the test binaries, so the tests do not depend on the
    /// working directory.
    /// </summary>
    private static string Data(string name) => Path.Combine(AppContext.BaseDirectory, "data", "photometry", name);

    /// <summary>
    /// Builds a unique path in the system temp folder. A file is written only when content is
    /// given, so a call without content yields a path that does not exist, as the FileNotExists and
    /// FileNotFoundException checks need. Nothing here deletes the files afterwards.
    /// </summary>
    internal static string TempFile(string extension, byte[]? content = null)
    {
        var file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + extension);
        if (content != null)
            File.WriteAllBytes(file, content);
        return file;
    }

    /// <summary>
    /// Casts the creator's result to a ULD product. The samples passed here are LDT and IES files.
    /// </summary>
    private static IUldProduct FromFile(string name) => (IUldProduct)Creator.CreateFromFile(Data(name));

    /// <summary>
    /// Takes the photometry of the first light-emitting object of the first data item. The
    /// null-forgiving operator hides a missing photometric object until the caller uses the result.
    /// </summary>
    private static IUldPhotometricObject Photometry(IUldProduct product) => product.DataItems[0].LightEmittingObjs[0].PhotometricObject!;

    [Fact]
    public void FileType_ByPathAndByBytes()
    {
        // Writes an empty ULD and an empty SLD, so both container formats exist as real files with
        // the matching extension and content.
        var uld = TempFile(".uld");
        Creator.CreateEmptyUld().SaveFile(uld);
        var sld = TempFile(".sld");
        new SldProduct().SaveFile(sld);
        var cases = new (string File, FileType Type)[]
        {
            (Data("symmetric.ldt"), FileType.Eulumdat), (Data("quadrant.ies"), FileType.Ies), (uld, FileType.ULD), (sld, FileType.SLD),
            (TempFile(".txt", "no luminaire data\n"u8.ToArray()), FileType.Unknown),
            // The extension decides first; content decides when the extension says nothing, or lies.
            (TempFile(".dat", File.ReadAllBytes(Data("symmetric.ldt"))), FileType.Eulumdat),
            (TempFile(".uld", File.ReadAllBytes(Data("symmetric.ldt"))), FileType.Eulumdat),
        };
        // Each case is checked twice: once by path, where the extension is tried before the
        // content, and once by the raw bytes, where only the content can decide. Both must give
        // the same type.
        foreach (var (file, type) in cases)
        {
            Assert.Equal(type, FileHelper.DefaultInstance.GetFileType(file));
            Assert.Equal(type, FileHelper.DefaultInstance.GetFileType(File.ReadAllBytes(file)));
        }

        // A temp path created without content never exists, so detection by path reports
        // FileNotExists rather than Unknown.
        Assert.Equal(FileType.FileNotExists, FileHelper.DefaultInstance.GetFileType(TempFile(".ldt")));
    }

    [Fact]
    public void UldProduct_FromLdtIesBytesAndUrl_SavedAndLoadedAgain()
    {
        // Serves the sample folder over HTTP for the URL-based creators and is disposed when the
        // test ends.
        using var server = new FileServer(Path.GetDirectoryName(Data("symmetric.ldt"))!);
        // Four routes to the same LDT: path, bytes, URL, and URL passed as if it were a file path.
        // All must give the same article id and checksum as the first.
        var products = new[]
        {
            FromFile("symmetric.ldt"),
            (IUldProduct)Creator.CreateFromSafeArray(File.ReadAllBytes(Data("symmetric.ldt"))),
            (IUldProduct)Creator.CreateFromUrl(new Uri(server.Address, "symmetric.ldt").ToString()),
            // SLDHelper.LoadURL hands URLs to CreateFromFile.
            (IUldProduct)Creator.CreateFromFile(new Uri(server.Address, "symmetric.ldt").ToString()),
        };
        Assert.All(products, p => Assert.Equal((products[0].ArticleId, products[0].Checksum), (p.ArticleId, p.Checksum)));
        Assert.Equal(("Landeno Test Lab", "Panel 600x300", "PN-600", UldCreatorFlag.PhotometrySuiteEngineering),
            (products[0].Manufacturer, products[0].Texts[0].ArticleName, products[0].Texts[0].ArticleNo, products[0].CreatorFlag));
        // The checksum set on import must equal a fresh CalculateChecksum over the loaded data.
        // The save-and-reload check below compares against it.
        Assert.Equal(products[0].CalculateChecksum(), products[0].Checksum);

        // Round trip through a .uld file. The reloaded product must recompute the original
        // checksum and keep the intensity values, and the saved bytes must also load through
        // TryCreateUldFromBinary.
        var uld = TempFile(".uld");
        products[0].SaveFile(uld);
        var loaded = (IUldProduct)Creator.CreateFromFile(uld);
        Assert.Equal(products[0].Checksum, loaded.CalculateChecksum());
        Assert.Equal(Photometry(products[0]).IntensityValues, Photometry(loaded).IntensityValues);
        Assert.True(Creator.TryCreateUldFromBinary(File.ReadAllBytes(uld), out var fromBytes));
        Assert.Equal(products[0].Checksum, fromBytes.Checksum);

        // IES input gets its own creator flag and keeps its quadrant symmetry as C4.
        var ies = FromFile("quadrant.ies");
        Assert.Equal((UldCreatorFlag.PhotometrySuiteEngineeringIesFile, "UP-45", LdtSymmetry.C4), (ies.CreatorFlag, ies.Texts[0].ArticleNo, Photometry(ies).Symmetry));
    }

    [Fact]
    public void UldProduct_FromNoLuminaireData_Fails()
    {
        // Plain text is not luminaire data: the Try form returns false, while the throwing form
        // raises InvalidDataException.
        var text = "no luminaire data\n"u8.ToArray();
        Assert.False(Creator.TryCreateUldFromBinary(text, out _));
        Assert.Throws<InvalidDataException>(() => Creator.CreateFromSafeArray(text));
        // A missing local file and a missing file on the local server surface as
        // FileNotFoundException and HttpRequestException, not as InvalidDataException.
        Assert.Throws<FileNotFoundException>(() => Creator.CreateFromFile(TempFile(".ldt")));
        using var server = new FileServer(Path.GetTempPath());
        Assert.Throws<HttpRequestException>(() => Creator.CreateFromUrl(new Uri(server.Address, Guid.NewGuid() + ".ldt").ToString()));

        // An SLD is luminaire data, but no ULD product.
        var sld = TempFile(".sld");
        new SldProduct().SaveFile(sld);
        // SLD bytes fail only the ULD-specific Try form; the general creator still accepts them
        // and returns an SLD product.
        Assert.False(Creator.TryCreateUldFromBinary(File.ReadAllBytes(sld), out _));
        Assert.IsAssignableFrom<ISldProduct>(Creator.CreateFromSafeArray(File.ReadAllBytes(sld)));
    }

    [Fact]
    public void Enrich_LampDataSizesSymmetryEtasAndDirectRatios()
    {
        // Starts from an empty ULD, so every value asserted below comes from enriching it with
        // symmetric.ldt.
        var product = Creator.CreateEmptyUld();
        Assert.True(Creator.TryEnrichProduct(product, Data("symmetric.ldt")));
        var item = product.DataItems[0];
        var leo = item.LightEmittingObjs[0];
        var po = leo.PhotometricObject!;
        Assert.Equal((0.3, 0.6, 0.06), (item.Size.X, item.Size.Y, item.Size.Z));
        Assert.Equal((0.26, 0.56), (leo.Size.X, leo.Size.Y));
        var lamp = Assert.Single(leo.LampDatas);
        Assert.Equal((2, "LED strip", 2000.0, "4000 K", "1B", 24.0), (lamp.NoLamps, lamp.Texts[0].Name, lamp.TotalFlux, lamp.Texts[0].Color, lamp.ColorIndex, lamp.TotalLoad));
        // Symmetry B, with C planes every 90 degrees and gamma every 15. All flux goes downward,
        // so EtaBelow is 100 and EtaAbove 0; both are rounded to six places to absorb
        // floating-point error.
        Assert.Equal((LdtSymmetry.B, 90.0, 15.0), (po.Symmetry, po.CIncrement, po.GIncrement));
        Assert.Equal((100.0, 0.0), (Math.Round(po.EtaBelow, 6), Math.Round(po.EtaAbove, 6)));
        // The file has no direct ratios: they are calculated, each a share of the downward flux.
        Assert.Equal(10, po.DirectRatios.Length);
        // Each calculated ratio lies in the closed range 0.01 to 1 and the ratios never decrease.
        // The order check compares the array with a sorted copy of itself.
        Assert.All(po.DirectRatios, r => Assert.InRange(r, 0.01, 1.0));
        Assert.True(po.DirectRatios.SequenceEqual(po.DirectRatios.Order()));

        // A file's own direct ratios are kept.
        Assert.Equal([0.40, 0.46, 0.51, 0.56, 0.60, 0.63, 0.66, 0.70, 0.73, 0.76], Photometry(FromFile("rotational.ldt")).DirectRatios);

        var uld = TempFile(".uld");
        product.SaveFile(uld);
        // Enriching from a ULD file is refused. Raw LDT bytes are accepted and overwrite the same
        // photometric object in place, so po, taken earlier, now shows the new file's symmetry.
        Assert.False(Creator.TryEnrichLightEmittingObj(leo, uld));
        Assert.True(Creator.TryEnrichLightEmittingObj(leo, File.ReadAllBytes(Data("rotational.ldt"))));
        Assert.Equal(LdtSymmetry.SymmetricTo360, po.Symmetry);
    }

    [Fact]
    public void Calculators_NewAndLegacyAgreeOnGridPoints()
    {
        // At every grid point, the new and the legacy calculator must both return the stored
        // intensity divided by 1000.
        var po = Photometry(FromFile("symmetric.ldt"));
        var calculator = CalculatorFactory.DefaultInstance.CreatePhotometryCalculator(po);
        for (var c = 0; c < po.CAngles.Length; c++)
        {
            for (var g = 0; g < po.GAngles.Length; g++)
            {
                var (cAngle, gAngle) = (po.CAngles[c], po.GAngles[g]);
                // Intensities are stored plane by plane, at index c · gamma count + g. For
                // example, with 13 gamma angles per plane, plane 1 angle 2 is at index 1 · 13 + 2
                // = 15.
                var stored = po.IntensityValues[c * po.GAngles.Length + g] / 1000;
                Assert.Equal(stored, calculator.GetIntensityDegree(cAngle, gAngle, InterpolationType.Linear), 9);
                Assert.Equal(stored, calculator.GetIntensityDegreeLegacy(cAngle, gAngle, InterpolationType.Linear), 9);
                // Luminance has no stored value to compare against, so the new and legacy forms
                // are compared with each other.
                Assert.Equal(calculator.GetLuminanceDegreeLegacy(cAngle, gAngle, InterpolationType.Linear), calculator.GetLuminanceDegree(cAngle, gAngle, InterpolationType.Linear), 9);
            }
        }

        // The radian entry point matches the degree one: C90 G30 equals π/2, π/6.
        Assert.Equal(calculator.GetIntensityDegree(90, 30, InterpolationType.Linear), calculator.GetIntensityRadian(Math.PI / 2, Math.PI / 6, InterpolationType.Linear), 9);
        // Between the last plane (C270, 150 cd/klm at G30) and 360 (C0, 170): the legacy quadratic
        // stays between the two, as linear does, instead of wrapping to plane 0 at angle 0.
        Assert.Equal(0.16, calculator.GetIntensityDegreeLegacy(315, 30, InterpolationType.CubicSpline), 9);
    }

    [Fact]
    public void LeoLuminanceLegacy_IsIntensityOverProjectedAreaTimesFlux()
    {
        // Rotational: 100 cd/klm everywhere, a 80 x 80 mm light-emitting area seen from straight below.
        var leo = FromFile("rotational.ldt").DataItems[0].LightEmittingObjs[0];
        var calculator = CalculatorFactory.DefaultInstance.CreateLeoCalculator(leo);
        // 0.1 cd per lm over 0.0064 m² at 1000 lm: 0.1 / 0.0064 · 1000 = 15625.
        Assert.Equal(0.1 / 0.0064 * 1000, calculator.CalculateLuminanceDegreeLegacy(0, 0, 1000), 6);
        Assert.Equal(calculator.CalculateLuminanceDegreeLegacy(0, 60, 500), calculator.CalculateLuminanceRadianLegacy(0, Math.PI / 3, 500), 6);
        // The non-legacy luminance form throws NotSupportedException on this calculator.
        Assert.Throws<NotSupportedException>(() => calculator.CalculateLuminanceDegree(0, 0, 1000));
        // The calculator reads the object's photometry at call time, so clearing it afterwards
        // makes the next call fail with ArgumentException.
        leo.PhotometricObject = null;
        Assert.Throws<ArgumentException>(() => calculator.CalculateLuminanceDegreeLegacy(0, 0, 1000));
    }

    /// <summary>
    /// Zero flux, a C angle beyond 360 and a gamma beyond 180 are each rejected as out of range.
    /// </summary>
    [Theory]
    [InlineData(0, 0, 0)]
    [InlineData(400, 0, 1000)]
    [InlineData(0, 190, 1000)]
    public void LeoLuminanceLegacy_RejectsArguments(double c, double g, double flux)
    {
        var leo = FromFile("rotational.ldt").DataItems[0].LightEmittingObjs[0];
        Assert.Throws<ArgumentOutOfRangeException>(() => LeoCalculatorLegacy.DefaultInstance.CalculateLuminanceDegreeLegacy(leo, c, g, flux));
    }

    [Fact]
    public void PolarDiagram_OfPhotometricObject()
    {
        // In a PNG, bytes 16 to 19 and 20 to 23 hold the IHDR width and height as big-endian
        // 32-bit integers.
        var bytes = Exporter.DefaultInstance.CreatePolarDiagram(Photometry(FromFile("symmetric.ldt")), 0, GfxFormat.Png);
        // Size 0 or less gives the default 100 pixels: width and height from the PNG header.
        Assert.Equal((100, 100), (System.Buffers.Binary.BinaryPrimitives.ReadInt32BigEndian(bytes.AsSpan(16)), System.Buffers.Binary.BinaryPrimitives.ReadInt32BigEndian(bytes.AsSpan(20))));
    }

    [Fact]
    public void LdtFile_FromPhotometricObject_ReadBack()
    {
        var product = FromFile("symmetric.ldt");
        var ldt = TempFile(".ldt", Exporter.DefaultInstance.CreateLdtFile(Photometry(product)));
        // The exported file and the source are parsed with the same settings, so their read models
        // can be compared field by field.
        var model = new PhotometryParser(LorReturnMode.Fallback).Parse(ldt, Validate.None, false, 0.05).ReadModel;
        var original = new PhotometryParser(LorReturnMode.Fallback).Parse(Data("symmetric.ldt"), Validate.None, false, 0.05).ReadModel;
        Assert.Equal((original.Manufacturer, original.ProductNumber, original.Length, original.Width), (model.Manufacturer, model.ProductNumber, model.Length, model.Width));
        // The luminous area keeps its length and width (the enricher reads them as Size.Y and X).
        Assert.Equal((original.Leos[0].Length, original.Leos[0].Width), (model.Leos[0].Length, model.Leos[0].Width));
        Assert.Equal(original.Leos[0].CAngles, model.Leos[0].CAngles);
        Assert.Equal(original.Leos[0].IValues, model.Leos[0].IValues);
        Assert.Equal(original.Leos[0].LdtSymmetry, model.Leos[0].LdtSymmetry);
    }

    /// <summary>A RalneRen host answering DCF requests: valid manufacturers and their flags.</summary>
    private sealed class Host(string manufacturer, bool valid, params string[] flags) : IDcfFramework
    {
        public int[] GetRalnerenClientIds() => [1];
        /// <summary>
        /// Message building is delegated to the real framework; only sending is faked.
        /// </summary>
        public IWrappedMessage CreateMessageForManufValidRequest(string m) => DcfFramework.DefaultInstance.CreateMessageForManufValidRequest(m);
        public IWrappedMessage CreateMessageForManufFeatureRequest(string m) => DcfFramework.DefaultInstance.CreateMessageForManufFeatureRequest(m);
        public IWrappedMessage CreateMessageForUldProduct(string d, string f) => DcfFramework.DefaultInstance.CreateMessageForUldProduct(d, f);
        /// <summary>
        /// Text of each file sent to the host. The dispatch test counts the entries that contain
        /// the product's checksum.
        /// </summary>
        public List<string> Sent { get; } = [];

        /// <summary>
        /// Answers any message with the same reply: a Reply holding a ManufName part, which carries
        /// Valid and one Flag part per flag. The caller's onReply decides the return value.
        /// </summary>
        public bool SendMessageWithReply(IWrappedMessage message, Func<IWrappedMessage?, bool> onReply)
        {
            var part = new WrappedMessage("ManufName", manufacturer).Add(new WrappedMessage("Valid", valid.ToString()));
            foreach (var flag in flags)
                part.Add(new WrappedMessage("Flag", flag));
            // Only messages with a File part that holds a path string are recorded, and the file
            // is read at send time.
            if (message.TryGetPart("File", out var file) && file.TryGetString(out var path))
                Sent.Add(File.ReadAllText(path));
            return onReply(new WrappedMessage("Reply").Add(part));
        }

        public void Dispose()
        {
        }
    }

    private sealed class Profile(bool enabled) : IRalnerenProfile
    {
        /// <summary>
        /// Switches the ULD export profile on or off for the validator.
        /// </summary>
        public bool IsUldExportEnabled() => enabled;
    }

    [Fact]
    public void Validation_AndSend_WithoutHost()
    {
        var imported = Creator.CreateEmptyUld();
        var flagged = FromFile("symmetric.ldt");
        // An empty product passes both checks even though no host is running.
        Assert.True(ProductValidator.DefaultInstance.IsProductValidToSaveFile(imported));
        Assert.True(ProductValidator.DefaultInstance.IsProductValid(imported));
        // No host replies to the DCF requests, and the ULD export profile is off here.
        Assert.False(ProductValidator.DefaultInstance.IsProductValidToSaveFile(flagged));
        Assert.False(ProductValidator.DefaultInstance.IsProductValid(flagged));
        // With no host, a valid product is reported as RalnerenNotRunning. A product that fails
        // validation is reported as InvalidProduct, and null gives NoProduct.
        Assert.Equal(DispatchStatus.RalnerenNotRunning, Creator.SendToProject(imported));
        Assert.Equal(DispatchStatus.RalnerenNotRunning, Creator.SendToDatabase(imported));
        Assert.Equal(DispatchStatus.InvalidProduct, Creator.SendToProject(flagged));
        Assert.Equal(DispatchStatus.NoProduct, Creator.SendToDatabase(null!));
    }

    [Theory]
    // The reply must name the manufacturer as mapped ("Siemens" is "SITECO"), with the flag spelt exactly.
    [InlineData("Siemens", "SITECO", true, "SaveLuminaire", false, true, false)]
    [InlineData("Siemens", "SITECO", true, "OfferULD", false, false, true)]
    [InlineData("Siemens", "Siemens", true, "OfferULD", false, false, false)]
    [InlineData("Acme", "ACME", false, "OfferULD", false, false, false)]
    [InlineData("Acme", "ACME", true, "saveluminaire", true, true, false)]
    public void Validation_ReadsHostReply(string manufacturer, string replyName, bool valid, string flag, bool profile, bool toSave, bool toOffer)
    {
        // The product's manufacturer is replaced, and the host replies with replyName, Valid and
        // one flag. Each row's expected pair is validity to save, then validity to offer.
        var product = FromFile("symmetric.ldt");
        product.Manufacturer = manufacturer;
        var host = new Host(replyName, valid, flag);
        var validator = new ProductValidator(host, new PluginHelper(host), new Profile(profile));
        Assert.Equal((toSave, toOffer), (validator.IsProductValidToSaveFile(product), validator.IsProductValid(product)));

        // The dispatcher shares the host and the validator, so it sends only what IsProductValid
        // accepts. Exactly one sent file must contain the checksum when the product is offered,
        // and none otherwise.
        var dispatcher = new UldDispatcher(host, validator, new PluginHelper(host));
        Assert.Equal(toOffer ? DispatchStatus.Sent : DispatchStatus.InvalidProduct, dispatcher.SendToProject(product));
        Assert.Equal(toOffer ? 1 : 0, host.Sent.Count(x => x.Contains(product.Checksum.ToString())));
    }

    /// <summary>
    /// Some names map to a fixed alias, others are simply upper-cased, and null gives an empty
    /// string.
    /// </summary>
    [Theory]
    [InlineData("Zumtobel Lighting", "ZUMTOBEL")]
    [InlineData("Acme", "ACME")]
    [InlineData(null, "")]
    public void ManufacturerAlias(string? name, string expected) =>
        Assert.Equal(expected, PluginHelper.DefaultInstance.GetCorrectManufacturerName(name!));

    [Fact]
    public void Helpers_ProfileDownloadUrlPathTemporaryFile()
    {
        // The real profile reports the ULD export as off in this test environment.
        Assert.False(new RalnerenProfile().IsUldExportEnabled());

        using var server = new FileServer(Path.GetDirectoryName(Data("quadrant.ies"))!);
        var bytes = Downloader.DefaultInstance.Download(new Uri(server.Address, "quadrant.ies").ToString());
        Assert.Equal(File.ReadAllBytes(Data("quadrant.ies")), bytes);

        var helper = FileHelper.DefaultInstance;
        // Only http and https count as URLs: the scheme is lower-cased and spaces are
        // percent-encoded. Only absolute file URIs give a local path.
        Assert.True(helper.TryGetUrl("HTTPS://example.org/a b.ldt", out var url));
        Assert.Equal("https://example.org/a%20b.ldt", url);
        Assert.False(helper.TryGetUrl("file:///tmp/a.ldt", out _));
        Assert.False(helper.TryGetUrl("ftp://example.org/a.ldt", out _));
        Assert.True(helper.TryGetLocalPath("file:///tmp/a.ldt", out var local));
        Assert.Equal("/tmp/a.ldt", local);
        Assert.False(helper.TryGetLocalPath("http://example.org/a.ldt", out _));
        Assert.False(helper.TryGetLocalPath("relative/a.ldt", out _));

        // Saves the downloaded IES to a temp file whose type is then detected. TryDelete removes
        // it, after which Exists is false.
        Assert.True(helper.TryToSaveTemporary(bytes, out var saved));
        Assert.Equal((FileType.Ies, true), (helper.GetFileType(saved), helper.TryDelete(saved)));
        Assert.False(helper.Exists(saved));
    }
}
