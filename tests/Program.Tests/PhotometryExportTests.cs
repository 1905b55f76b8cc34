/*
 * Tests the handlers that fill a PhotometryFileModel from structured catalogue data.
 * GeometryHandler turns case and light-emitting-surface sizes into shapes and millimetre
 * dimensions, optionally taken from an M3D description. LightSourceHandler copies lamp and
 * equipment data, clones file models per channel, converts C-plane heights and picks which
 * photometry file applies. ModelHandler reads M3D and M4D bytes and logs a warning rather than
 * throwing. Small builders create the LEO, DataItem, Article and Lamp objects each case needs.
 */
using System.Text;
using Landeno.Infrastructure.Logging;
using Landeno.PhotometryExport.Import.Abstractions;
using Landeno.PhotometryExport.Import.Structure.Structure;
using Landeno.PhotometryExport.Model;
using Landeno.PhotometryExport.Model.Enumerations;
using M3DToolBox.Impl;
using Structure;
using File = Structure.File;

namespace Program.Tests;

public class PhotometryExportTests
{
    /// <summary>
    /// Builds a LEO with only its surface set. In the tests below, 2D code 4 comes out as RECTANGLE
    /// and 1 as CIRCLE.
    /// </summary>
    private static LEO Leo(double x, double y, double z, int shape2D = 4,
        StructureEnums.OverrideModelGeometryEnum over = default) =>
        new() { LightEmittingSurface = new() { SizeX = x, SizeY = y, SizeZ = z, Shape2D = shape2D, OverrideModelGeometryEnum = over } };

    /// <summary>
    /// Runs LoadGeometries over one data item holding this LEO, an article whose only mounting sits
    /// in the optional list, and an optional M3D description parsed from text. In the tests below,
    /// shape3D 1, 4 and 7 come out as BOX, CYLINDER and FLUSH_WALL.
    /// </summary>
    private static PhotometryFileModel Load(LEO leo, int shape3D, double x, double y, double z, int mounting = 1,
        string? m3d = null, bool useLeoShape = false)
    {
        var dataItem = new DataItem { Geo = new() { Shape3D = shape3D, SizeX = x, SizeY = y, SizeZ = z }, LEOList = [leo] };
        // Without a main mounting node the first optional mounting counts.
        var article = new Article { MountingOptionalsNode = new() { Mountings = [new() { RalnerenMountingType = mounting }] } };
        // descr stays null when no text is given, and the null-forgiving m3d! is reached only when
        // descr was created.
        var descr = m3d == null ? null : new M3dDescr();
        descr?.LoadFile(Encoding.UTF8.GetBytes(m3d!));
        var model = new PhotometryFileModel();
        new GeometryHandler().LoadGeometries(new StructureDto { Article = article, DataItem = dataItem, M3dDescr = descr }, leo, model, useLeoShape);
        return model;
    }

    /// <summary>
    /// Order: case shape, LEO shape, LEO width, LEO length, case width, case length, case height.
    /// </summary>
    private static object[] Sizes(PhotometryFileModel m) =>
        [m.CaseShape, m.LeoShape, m.LeoWidth, m.LeoLength, m.CaseWidth, m.CaseLength, m.CaseHeight];

    [Fact]
    public void Geometry_Box_TakesSizesInMillimetres()
    {
        // Metres times 1000: the 0.5 x 0.1 LEO gives width 500 and length 100, and the 0.6 x 0.15
        // x 0.08 case gives 600, 150 and 80.
        var model = Load(Leo(0.5, 0.1, 0), 1, 0.6, 0.15, 0.08);
        Assert.Equal([Shape3D.BOX, Shape2D.RECTANGLE, 500.0, 100.0, 600.0, 150.0, 80.0], Sizes(model));
    }

    [Fact]
    public void Geometry_Cylinder_UsesDiameterAndReportsNoWidth()
    {
        // Cylinder: the LEO is a 150 mm circle, the case length carries the 200 mm size, and the
        // case width is 0.
        var model = Load(Leo(0.15, 0.15, 0, 1), 4, 0.2, 0.2, 0.1);
        Assert.Equal([Shape3D.CYLINDER, Shape2D.CIRCLE, 150.0, 150.0, 0.0, 200.0, 100.0], Sizes(model));
    }

    [Theory]
    [InlineData(4)]
    [InlineData(64)]
    public void Geometry_WallMounted_RotatesByTheZeroLeoSize(int mounting)
    {
        // LEO 0.3 x 0.2 with Z 0 on a wall-mounted case gives 200 for both LEO width and length.
        // The case reports length 350, height 50 and no width.
        var model = Load(Leo(0.3, 0.2, 0), 7, 0.35, 0.25, 0.05, mounting);
        Assert.Equal([Shape3D.FLUSH_WALL, Shape2D.RECTANGLE, 200.0, 200.0, 0.0, 350.0, 50.0], Sizes(model));
    }

    /// <summary>
    /// A description with a 0.6 x 0.15 x 0.08 case and one 0.55 x 0.12 LEO.
    /// </summary>
    private const string M3d = "M3D 1\nName=Part\nSize=0.6 0.15 0.08\nLeo=L1;Rectangle;False;0.55 0.12 0;0 0 0;0 0 0\n";

    [Theory]
    [InlineData(StructureEnums.OverrideModelGeometryEnum.DoNotOverride, Shape2D.CIRCLE, 550.0, 120.0)]
    [InlineData(StructureEnums.OverrideModelGeometryEnum.Rectangular, Shape2D.RECTANGLE, 500.0, 100.0)]
    public void Geometry_M3d_SuppliesCaseAndMaybeLeoSizes(StructureEnums.OverrideModelGeometryEnum over, Shape2D leoShape, double leoWidth, double leoLength)
    {
        // The catalogue's own case sizes (1 m) are ignored in favour of the description's.
        var model = Load(Leo(0.5, 0.1, 0, 1, over), 1, 1, 1, 1, 4, M3d);
        // In both rows the case sizes come from the description. With DoNotOverride the LEO
        // becomes the description's 550 x 120 circle; Rectangular keeps the catalogue LEO's 500 x
        // 100 as a rectangle.
        Assert.Equal([Shape3D.BOX, leoShape, leoWidth, leoLength, 600.0, 150.0, 80.0], Sizes(model));
    }

    [Theory]
    [InlineData(StructureEnums.OverrideModelGeometryEnum.DoNotOverride, Shape3D.CYLINDER, M3d)]
    [InlineData(StructureEnums.OverrideModelGeometryEnum.Rectangular, Shape3D.BOX, M3d)]
    [InlineData(StructureEnums.OverrideModelGeometryEnum.DoNotOverride, Shape3D.CYLINDER, null)] // case sizes from the data item
    public void Geometry_LeoShapeAsCaseShape_KeepsTheCaseWidth(StructureEnums.OverrideModelGeometryEnum over, Shape3D expected, string? m3d)
    {
        // With useLeoShape the case follows the LEO: a circle gives CYLINDER, but Rectangular
        // gives BOX. The case length is set to the case width, 600, whether the sizes come from
        // the description or from the data item.
        var model = Load(Leo(0.5, 0.1, 0, 1, over), 4, 0.6, 0.15, 0.08, m3d: m3d, useLeoShape: true);
        Assert.Equal((expected, 600.0, 600.0, 80.0), (model.CaseShape, model.CaseWidth, model.CaseLength, model.CaseHeight));
    }

    [Fact]
    public void Geometry_UndefinedCaseShape_Throws()
    {
        // Shape3D 0 is not a defined case shape, and the exact exception message is checked.
        var e = Assert.Throws<InvalidOperationException>(() => Load(Leo(0.5, 0.1, 0), 0, 0.6, 0.15, 0.08));
        Assert.Equal("Shape3D is not defined for the current data item.", e.Message);
    }

    /// <summary>
    /// Lamp builder: the name goes in slot 0 and the type is 7. The photometry file, when given, is
    /// one byte taken from the first letter. Lamp data is 1000 lm and 20 W.
    /// </summary>
    private static Lamp Lamp(string name, string? file = null) => new()
    {
        Names = { [0] = name }, LampTypeID = 7, PhotometryFile = file == null ? null : new File { BinaryContent = [(byte)file[0]] },
        LampData = new() { Flux = 1000, ColorTemperature = "3000K", ColorIndex = "80", ILCOS = "DSE", Power = 20 },
    };

    [Theory]
    [InlineData(1.0, 0.0, "Module", 60.0)]
    [InlineData(0.0, 45.0, "LED", 45.0)]
    public void LightSource_LoadChannel_AddsFilledClones(double info36, double totalLoad, string lampName, double power)
    {
        // With info value 1, the lamp name becomes the module's and power is 3 lamps · 20 W = 60.
        // With 0, the lamp name is kept and power is the equipment's total load, 45. Flux is 3 ·
        // 1000 = 3000 either way.
        var module = new Module { Names = { [0] = "Module" }, Infos = [new() { InformationTypeID = 36, NumericContent = info36 }] };
        var channel = new Channel { Lamp = Lamp("LED"), Equipment = new() { NoLamps = 3, TotalLoad = totalLoad } };
        var fileModel = new PhotometryFileModel { CaseShape = Shape3D.BAR };
        var equipmentModel = new EquipmentModel();
        var set = new HashSet<PhotometryFileModel>();
        var handler = new LightSourceHandler();

        // Two calls with different photometry arrays add two filled clones to the set. The passed
        // file model and equipment model stay untouched.
        handler.LoadChannel(module, channel, equipmentModel, fileModel, set, [1, 2], 5);
        handler.LoadChannel(module, channel, equipmentModel, fileModel, set, [3], 5);

        Assert.Equal(2, set.Count);
        Assert.DoesNotContain(fileModel, set);
        Assert.Empty(fileModel.EquipmentModels);
        Assert.Equal(string.Empty, equipmentModel.LampName);
        // The clone from the first call is found by its two-byte photometry. It keeps the BAR case
        // shape and holds one equipment model, which carries the 5 passed as the number of light
        // sources.
        var added = set.First(x => x.PhotometryData.Length == 2);
        var e = Assert.Single(added.EquipmentModels);
        Assert.Equal(Shape3D.BAR, added.CaseShape);
        Assert.Equal(("3000K", "80", lampName, 3000.0, 7, 5, "DSE", power),
            (e.ColorTemperature, e.ColorRenderingIndex, e.LampName, e.LampFlux, e.LampType, e.NumberOfLightSources, e.IlcosDesignation, e.TotalSystemPower));
    }

    [Fact]
    public void LightSource_LampDataIntoEquipmentModel()
    {
        // Flux and lamp power are the single lamp's 1000 lm and 20 W; total power is the
        // equipment's 44 and the count is its 2.
        var lampData = new LampData { Lamp = Lamp("T5"), Equip = new() { NoLamps = 2, TotalLoad = 44 } };
        var e = new EquipmentModel();
        var handler = new LightSourceHandler();
        handler.LoadLightSourceInformation(lampData, e);
        handler.LoadEquipmentInformation(lampData, e);
        Assert.Equal(("3000K", "80", "T5", 1000.0, 20.0, 7, "DSE", 44.0, 2),
            (e.ColorTemperature, e.ColorRenderingIndex, e.LampName, e.LampFlux, e.LampPower, e.LampType, e.IlcosDesignation, e.TotalSystemPower, e.NumberOfLightSources));
    }

    [Fact]
    public void LightSource_CHeights_InMillimetresToThreeDecimals()
    {
        // Metres to millimetres, rounded to three decimals: 0.0123456 m is 12.3456 mm, giving
        // 12.346.
        var leo = new LEO { LightEmittingSurface = new() { HeightC0 = 0.0123456, HeightC90 = 0.02, HeightC180 = 0.0005, HeightC270 = 0 } };
        var model = new PhotometryFileModel();
        new LightSourceHandler().LoadCHeights(leo, model);
        Assert.Equal((12.346, 20.0, 0.5, 0.0), (model.HeightC0, model.HeightC90, model.HeightC180, model.HeightC270));
    }

    /// <summary>
    /// Order shown by the rows: the surface's LDC when it forbids override, otherwise the
    /// equipment's file, then the lamp's if the equipment allows it. After that comes the first
    /// channel by SortNo, its equipment before its lamp, and finally the surface's LDC again.
    /// </summary>
    [Theory]
    [InlineData(false, "E", true, "L", "C", "S")] // the surface alone decides
    [InlineData(true, "E", true, "L", "C", "E")]
    [InlineData(true, null, false, "L", "C", "S")] // the equipment forbids lamp and channel files
    [InlineData(true, null, true, "L", "C", "L")]
    [InlineData(true, null, true, null, "C", "C")] // the first channel's equipment before its lamp
    [InlineData(true, null, true, null, "c", "c")]
    [InlineData(true, null, true, null, null, "S")]
    public void LightSource_Photometry_ChosenInOrder(bool surfaceOverride, string? equip, bool equipOverride, string? lamp, string? channel, string expected)
    {
        // Each file is one byte, the first letter of its source, so the chosen source can be read
        // straight off the result.
        File? F(string? s) => s == null ? null : new File { BinaryContent = [(byte)s[0]] };
        // Lower-case: the channel's lamp holds the file, upper-case: its equipment.
        var first = new Channel { SortNo = 1, Lamp = Lamp("x", channel?.ToLower() == channel ? channel : null),
            Equipment = new() { PhotometryFile = channel?.ToUpper() == channel ? F(channel) : null } };
        // Listed first in the module but with SortNo 2. Its X file is never expected, so the
        // channels are taken in SortNo order.
        var second = new Channel { SortNo = 2, Equipment = new() { PhotometryFile = F("X") } };
        var leo = new LEO { LightEmittingSurface = new() { LampCanOverridePhotometry = surfaceOverride, LDC = F("S") } };
        var lampData = new LampData
        {
            Equip = new() { PhotometryFile = F(equip), LampCanOverridePhotometry = equipOverride },
            Lamp = Lamp("y", lamp), Module = new() { Channels = [second, first] },
        };
        Assert.Equal([(byte)expected[0]], new LightSourceHandler().GetPhotometricData(leo, lampData));
    }

    /// <summary>
    /// Logger fake that records warning messages and acts as its own factory.
    /// </summary>
    private sealed class Recorder : ILoggerFactory, ILogger
    {
        public List<string> Warnings { get; } = [];

        public ILogger CreateForType<T>() => this;

        public void Warn(Exception exception, string message) => Warnings.Add(message);
    }

    [Fact]
    public void Model_M4dFromBytes_MatchesDataItemByPartName()
    {
        var handler = new ModelHandler(new Recorder());
        // Descriptions are matched by exact, case-sensitive name, and a null M4D gives null.
        var m4d = handler.LoadM4DDescr(Encoding.UTF8.GetBytes("M4D 1\nM3D 1\nName=A\nM3D 1\nName=B\nSize=1 2 3\n"), "42");
        Assert.Equal(3, handler.GetMatchingDataItemDescr(m4d, "B")!.DataItem!.Size.Z);
        Assert.Null(handler.GetMatchingDataItemDescr(m4d, "b"));
        Assert.Null(handler.GetMatchingDataItemDescr(null, "B"));
        Assert.Equal("Part", handler.LoadM3DDescr(Encoding.UTF8.GetBytes(M3d), "42")!.Name);
    }

    [Theory]
    [InlineData(null, 0)]
    [InlineData("not a model", 2)]
    [InlineData("M3D 1\nSize=a b c\n", 2)]
    public void Model_NullOrUnreadableBytes_GiveNull(string? text, int warnings)
    {
        // Null bytes give null without a warning. Text that is not a description, or one with
        // unreadable numbers, gives null from both loaders with one warning each, and each warning
        // ends with the article id.
        var recorder = new Recorder();
        var handler = new ModelHandler(recorder);
        var bytes = text == null ? null! : Encoding.UTF8.GetBytes(text);
        Assert.Null(handler.LoadM3DDescr(bytes, "42"));
        Assert.Null(handler.LoadM4DDescr(bytes, "42"));
        Assert.Equal(warnings, recorder.Warnings.Count);
        Assert.All(recorder.Warnings, w => Assert.EndsWith("file could not be read for article 42", w));
    }
}
