/*
 * Tests the unified luminaire data format. A product is built with a data item, a 3D model,
 * emitting objects, lamp data and photometry, then saved, recognised, loaded and saved again, with
 * checks on the checksum, the file-kind markers and SLD bundles of products. CreateProduct sets
 * the checksum last, after every field is filled, so it matches CalculateChecksum. Dependent
 * photometry values are computed only after the photometric object is attached to its emitting
 * object, whose size the luminance uses. TempFile comes from LuminaireDataTests through the static
 * import.
 */
using System.Text;
using M3DToolBox.Impl;
using M3DToolBox.Impl.MathTypes;
using UnifiedLuminaireDataTools.Abstract;
using UnifiedLuminaireDataTools.Abstract.DataItem;
using UnifiedLuminaireDataTools.Abstract.Photometry;
using UnifiedLuminaireDataTools.Abstract.Sld;
using UnifiedLuminaireDataTools.Impl;
using UnifiedLuminaireDataTools.Impl.DataItem;
using UnifiedLuminaireDataTools.Impl.LampData;
using UnifiedLuminaireDataTools.Impl.LightEmittingObj;
using UnifiedLuminaireDataTools.Impl.Photometry;
using UnifiedLuminaireDataTools.Impl.Sld;
using UnifiedLuminaireDataTools.Impl.Spectrum;
using static Program.Tests.LuminaireDataTests;

namespace Program.Tests;

public class UldTests
{
    private static UldProduct CreateProduct(int articleId)
    {
        var product = new UldProduct { Manufacturer = "Acme", ArticleId = articleId, CreatorFlag = UldCreatorFlag.PhotometrySuiteEngineering };
        // The article name holds a newline and a backslash, which the save-and-load round trip
        // must keep.
        product.Texts[0].ArticleName = "Panel\nwith a second line \\ and a backslash";
        product.DefaultMountingParams[UldMountingTypes.Floor].DefaultDistance = 0.5;
        var item = new UldDataItem(product) { Shape = Shape3dCodes.Cylinder, Size = new Vector3D(0.6, 0.6, 0.05) };
        var model = new M3dDescr();
        // The model text declares one emitting object named LED, which the load test reads back
        // through Model3D.DataItem.Leos.
        model.LoadFile(Encoding.UTF8.GetBytes("M3D 1\nName=Panel\nSize=0.6 0.6 0.05\nLeo=LED;Rectangle;False;0.5 0.5 0;0 0 0;0 0 0"));
        item.Model3D = model;
        var leo = new UldLightEmittingObject(false, item) { Name = "LED", Size = new Vector3D(0.5, 0.4, 0) };
        // The constructor attaches this emergency object to item without an assignment, which is
        // why it shows up in EmergencyLightEmittingObjs after loading.
        new UldLightEmittingObject(true, item) { Name = "Emergency" };
        var lamp = new UldLampData(leo) { NoLamps = 2, TotalFlux = 3000.5, ColorIndex = "80", ColorTemperature = 3000 };
        lamp.Texts[0].Name = "LED module";
        // The spectrum is a black body at the lamp's colour temperature of 3000.
        lamp.SpectrumData = SpectrumGenerator.CreateBlackBodySpectrum(lamp.ColorTemperature).Data;
        leo.LampDatas.Add(lamp);
        leo.PhotometricObject = Photometry([100, 50, 0, 0, 0]);
        leo.PhotometricObject.CalculateIntensitiesDependentParameters();
        // Any change after this line makes the stored checksum stale, as
        // Checksum_ChangesWhenAFieldChanges shows.
        product.Checksum = product.CalculateChecksum();
        return product;
    }

    /// <summary>Two C planes (0 and 90) with the same G row values.</summary>
    private static UldPhotometricObject Photometry(double[] row)
    {
        // Four C planes 90° apart and five gamma angles 45° apart, with the same row repeated once
        // per plane for 20 intensities.
        var photometricObject = new UldPhotometricObject
        {
            CAngles = [0, 90, 180, 270],
            GAngles = [0, 45, 90, 135, 180],
            IntensityValues = [.. row, .. row, .. row, .. row],
            CIncrement = 90,
            GIncrement = 45,
            Symmetry = LdtSymmetry.C4,
            Url = @"C:\photometry\panel.ldt"
        };
        return photometricObject;
    }

    [Fact]
    public void UldProduct_IsSavedRecognisedAndLoadedBackEqual()
    {
        var product = CreateProduct(42);
        // Saving, loading and saving again must give identical text, so every written field has to
        // be read back unchanged.
        var file = TempFile(".uld");
        product.SaveFile(file);

        Assert.True(new UldProduct().IsFileReadable(file));
        Assert.True(new UldProduct().IsFileReadable(File.ReadAllBytes(file)));
        var loaded = new UldProduct();
        loaded.LoadFile(file);
        var again = TempFile(".uld");
        loaded.SaveFile(again);

        Assert.Equal(File.ReadAllText(file), File.ReadAllText(again));
        Assert.Equal(product.Texts[0].ArticleName, loaded.Texts[0].ArticleName);
        // The loaded product's recomputed checksum equals the stored one, so no checksummed field
        // changed through the file.
        Assert.Equal(product.Checksum, loaded.CalculateChecksum());
        var item = Assert.Single(loaded.DataItems);
        Assert.Equal("Emergency", Assert.Single(item.EmergencyLightEmittingObjs).Name);
        var leo = Assert.Single(item.LightEmittingObjs);
        // Loading links the photometric object back to the emitting object that owns it.
        Assert.Same(leo, leo.PhotometricObject!.UldLightEmittingObject);
        Assert.Equal(product.DataItems[0].LightEmittingObjs[0].PhotometricObject!.LuminanceValues, leo.PhotometricObject.LuminanceValues);
        Assert.Equal(3000.5, Assert.Single(leo.LampDatas).TotalFlux);
        Assert.Equal("LED", Assert.Single(item.Model3D!.DataItem!.Leos).Name);
    }

    [Fact]
    public void Checksum_ChangesWhenAFieldChanges()
    {
        var product = CreateProduct(42);
        var checksum = product.CalculateChecksum();
        Assert.Equal(product.Checksum, checksum);

        product.DataItems[0].LightEmittingObjs[0].LampDatas[0].TotalFlux = 3001;

        // Changing one lamp's flux alone is enough to alter the checksum.
        Assert.NotEqual(checksum, product.CalculateChecksum());
    }

    [Theory]
    [InlineData("SLD 1.0\n[Attributes]\n", false, true)]
    [InlineData("ULD 1\n[Product]\n", true, false)]
    [InlineData("EULUMDAT\n1\n", false, false)]
    public void IsFileReadable_TellsTheKindByTheMarker(string text, bool uld, bool sld)
    {
        // Recognition goes by the first line's marker. ULD is recognised only for the ULD line and
        // SLD only for the SLD line, while the EULUMDAT text is neither; a missing file reads as
        // unreadable rather than throwing.
        var file = TempFile(".dat");
        File.WriteAllText(file, text);

        Assert.Equal(uld, new UldProduct().IsFileReadable(file));
        Assert.Equal(uld, new UldProduct().IsFileReadable(Encoding.UTF8.GetBytes(text)));
        Assert.Equal(sld, new SldProduct().IsFileReadable(file));
        Assert.Equal(sld, new SldProduct().IsFileReadable(Encoding.UTF8.GetBytes(text)));
        Assert.False(new UldProduct().IsFileReadable(file + ".missing"));
    }

    [Fact]
    public void LoadFile_RejectsAnotherKindOfFile()
    {
        var file = TempFile(".uld");
        File.WriteAllText(file, "SLD 1.0\n");

        // A file marked as SLD is refused with InvalidDataException even though it has the .uld
        // extension.
        Assert.Throws<InvalidDataException>(() => new UldProduct().LoadFile(file));
    }

    [Fact]
    public void SldBundle_IsSavedAndLoadedBackEqual()
    {
        var bundle = new SldProduct();
        bundle.Attributes["Manufacturer"] = "Acme";
        bundle.Attributes["Description"] = "Panels = lights";
        // The constructor registers the operation in bundle.Operations, which the Assert.Same
        // below checks.
        var operation = new SldOperation(bundle) { ArticleId = 7, OperationType = SldOperationType.OPERATION_TYPE_ADD_IF_NEWER };
        bundle.Products.Add(CreateProduct(7));
        bundle.Products.Add(CreateProduct(8));
        var file = TempFile(".sld");
        bundle.SaveFile(file);

        var loaded = new SldProduct();
        Assert.True(loaded.IsFileReadable(file));
        loaded.LoadFile(file);
        var again = TempFile(".sld");
        loaded.SaveFile(again);

        Assert.Same(operation, Assert.Single(bundle.Operations));
        Assert.Equal(File.ReadAllText(file), File.ReadAllText(again));
        Assert.Equal(bundle.Attributes, loaded.Attributes);
        Assert.Equal([7, 8], loaded.Products.Select(x => x.ArticleId));
        var loadedOperation = Assert.Single(loaded.Operations);
        // After loading, the operation's parent is the loaded bundle rather than the original one.
        Assert.Same(loaded, loadedOperation.Parent);
        Assert.Equal(SldOperationType.OPERATION_TYPE_ADD_IF_NEWER, loadedOperation.OperationType);
        Assert.Equal("1.0", loaded.Version.ToString());
    }

    [Theory]
    [InlineData(new double[] { 100, 50, 0, 0, 0 }, 90, 180)]
    [InlineData(new double[] { 0, 0, 20, 50, 100 }, 0, 45)]
    [InlineData(new double[] { 100, 80, 60, 40, 20 }, 0, 0)]
    public void CalculateIntensitiesDependentParameters_DerivesCutoffsIndicesAndLuminances(double[] row, double below, double above)
    {
        // The row holds intensities at gamma 0, 45, 90, 135 and 180. Downward light only gives
        // cutoffs 90 and 180, upward light only gives 0 and 45, and light in every direction gives
        // 0 and 0.
        var product = new UldProduct();
        var leo = new UldLightEmittingObject(false, new UldDataItem(product)) { Size = new Vector3D(0.5, 0.4, 0) };
        var photometricObject = Photometry(row);
        leo.PhotometricObject = photometricObject;

        photometricObject.CalculateIntensitiesDependentParameters();

        Assert.Equal((below, above), (photometricObject.CutoffBelow, photometricObject.CutoffAbove));
        // With planes at 0, 90, 180 and 270, the indices of C90, C180 and C270 are 1, 2 and 3.
        Assert.Equal((1, 2, 3), (photometricObject.C90Index, photometricObject.C180Index, photometricObject.C270Index));
        // 0.2 m² seen from G = 0, and edge-on (no area) at G = 90.
        Assert.Equal(row[0] / 0.2, photometricObject.LuminanceValues[0], 9);
        // Luminance at G = 90 is 0 even in the third case, where the intensity there is 60.
        Assert.Equal(0, photometricObject.LuminanceValues[2]);
    }
}
