/*
 * Checks the chart settings classes and the small geometry types. It covers captions taken from
 * resources, autoscaled font sizes, copy constructors, and glare-rating charts with their grid
 * layout and an XML round trip. It also covers Axis ticks, Size2D arithmetic, BoundingBox2D
 * collisions and point-to-pixel conversion. Settings are built with their parameterless
 * constructors, then copied or serialised and compared field by field. The glare-rating tests save
 * ToXml() to a temp file and read it back with CreateFromXml, so writer and reader are checked
 * together.
 */
using System.Xml.Linq;
using Landeno.PhotometrySuite.Charts.Abstractions.Enums;
using Landeno.PhotometrySuite.Charts.Abstractions.GfxBase;
using Landeno.PhotometrySuite.Charts.Abstractions.Models;
using Landeno.PhotometrySuite.Charts.Abstractions.Settings;
using Landeno.PhotometrySuite.Core.Enums;
using Landeno.PhotometrySuite.Core.Models;

namespace Program.Tests;

public class ChartsTests
{
    [Fact]
    public void Ugr_table_settings_take_their_captions_from_the_resources_and_scale_to_700_by_800()
    {
        var s = new UgrTableSettings();

        Assert.Equal("Arial", s.FontName);
        Assert.Equal("Walls", s.TextForWalls);
        Assert.Equal("Arial", s.TableHeader.FontName);
        Assert.Equal(FontWeight.Bold, s.TableHeader.FontWeight); // DoBold and Bold are one weight
        Assert.Equal(TextAlignment.Left, s.TableHeader.TextAlignment);
        Assert.Equal(DrawCellFrame.All, s.ReflectionValues.DrawCellFrame);
        // The default size gives a scale factor of 700/550 ≈ 1.273.
        Assert.Equal(700 / 550.0, s.ScaleFactor, 9);
        // The base 15 pt times 1.273 is about 19.09 pt.
        Assert.Equal(15 * 700 / 550.0, s.FontSizeHugeInPt, 9);
        Assert.Equal(LandenoColors.Black.WithAlpha(196), s.FrameColor);
    }

    [Fact]
    public void Font_sizes_ignore_writes_while_autoscaling_is_on()
    {
        var s = new UgrTableSettings();

        // Autoscaling is on by default, so the value stays 13 × 700/550 ≈ 16.55 pt.
        s.FontSizeNormalInPt = 30;

        Assert.Equal(13 * 700 / 550.0, s.FontSizeNormalInPt, 9);
    }

    [Fact]
    public void Copied_ugr_settings_keep_values_and_own_their_reflection_table()
    {
        // The 1100-wide canvas gives the copy a scale factor of 1100/550 = 2.0.
        var source = new UgrTableSettings { TextForWalls = "W", Dimensions = new CanvasSize(1100, 1100) };

        var copy = new UgrTableSettings(source);
        // This changes the source after copying; the copy keeps 0.7, so the reflection table is
        // not shared.
        source.Reflections[0, 0] = 0.1;

        Assert.Equal("W", copy.TextForWalls);
        Assert.Equal(2.0, copy.ScaleFactor, 9);
        Assert.Equal(0.7, copy.Reflections[0, 0]);
        Assert.Equal(source.Layerorder, copy.Layerorder);
        // Same contents, different list: the copy gets its own layer order.
        Assert.NotSame(source.Layerorder, copy.Layerorder);
    }

    [Fact]
    public void Copied_settings_keep_every_value_set_on_the_source()
    {
        // Autoscaling is off here, so nothing recalculates the scale factor on the copy.
        var polar = new PolarLdcSettings { ShowPlaneIMax = true, OtherIMaxForScale = 250, ScaleFactor = 1.5 };
        var polarCopy = new PolarLdcSettings(polar);
        Assert.Equal((true, 250.0, 1.5), (polarCopy.ShowPlaneIMax, polarCopy.OtherIMaxForScale, polarCopy.ScaleFactor));

        Assert.Equal(3000, new LuminanceChartSettings(new LuminanceChartSettings { CustomLuminance = 3000 }).CustomLuminance);

        var spacing = new EmergencySpacingTableSettings(new EmergencySpacingTableSettings
        {
            IsEscapeRoute = true, DrawTable = true, TextForHeader = "Header", TextForMaintenanceFactor = "MF",
            TextForEscapeRoutesCenter = "Centre", HeaderMountingHeight = "Height",
        });
        Assert.Equal((true, true, "Header", "MF", "Centre", "Height"), (spacing.IsEscapeRoute, spacing.DrawTable,
            spacing.TextForHeader, spacing.TextForMaintenanceFactor, spacing.TextForEscapeRoutesCenter, spacing.HeaderMountingHeight));
    }

    [Fact]
    public void Copying_settings_without_five_layers_throws()
    {
        var source = new UgrTableSettings();
        // The default layer order has five entries; with one removed, the copy constructor refuses
        // the source.
        source.Layerorder.RemoveAt(0);

        Assert.Throws<ArgumentException>(() => new UgrTableSettings(source));
    }

    [Fact]
    public void Data_table_styles_chain_from_the_even_rows()
    {
        var s = new LightDistributionDataTableSettings();
        var copy = new LightDistributionDataTableSettings(s);

        Assert.Equal("G", s.RowHeader.Prefix);
        Assert.Equal(Digits.Zero, s.RowHeader.Digits);
        Assert.Equal(FontWeight.Bold, s.RowHeader.FontWeight);
        Assert.Equal(LandenoColors.Transparent, s.RowHeader.Background);
        Assert.Equal("Luminous intensity table", copy.TextForHeader);
        // The copy shares the RowHeader instance, so changing its style through one object changes
        // it for both.
        Assert.Same(s.RowHeader, copy.RowHeader);
    }

    /// <summary>
    /// Only the critical value varies. The radius comes from it, as traced in the grid test below.
    /// </summary>
    private static GlareRatingObserverData Observer(double critical) => new()
    {
        CriticalValue = critical,
        MinValue = 10.05,
        IsValid = true,
        GlareRatingCalcResult = new GlareRatingCalcResult([19.5, 21.25], [0.0, 90.0], 1),
    };

    [Fact]
    public void Glare_rating_grid_settings_survive_an_xml_round_trip()
    {
        var s = new GlareRatingGridChartSettings([Observer(10.1), Observer(10.2), Observer(10.15)],
            3, 1, 2.0, 4.0, true, false, 0.3, 800, 12.5, 45.0);
        string file = Path.Combine(Path.GetTempPath(), $"glare-{Guid.NewGuid()}.xml");
        // XDocument wraps the element so it can be saved as a complete file.
        new XDocument(s.ToXml()).Save(file);

        var back = GlareRatingGridChartSettings.CreateFromXml(file);
        File.Delete(file);

        Assert.Equal((s.TargetSize, s.RefCoordSysZRotation, s.BuildingRotation), (back.TargetSize, back.RefCoordSysZRotation, back.BuildingRotation));
        Assert.Equal((s.Width, s.Height, s.Radius, s.Rotation), (back.Width, back.Height, back.Radius, back.Rotation));
        Assert.Equal(s.Observers.Select(o => (o.Position.X, o.Position.Y, o.CriticalValue)),
            back.Observers.Select(o => (o.Position.X, o.Position.Y, o.CriticalValue)));
        Assert.Equal([19.5, 21.25], back.Observers[0].GlareRatingCalcResult.GlareRatingValues);
        // Equal viewports show that the geometry recomputed from the read-back values matches.
        Assert.Equal(s.GetViewport(), back.GetViewport());
    }

    [Fact]
    public void Glare_rating_point_settings_survive_an_xml_round_trip()
    {
        var observer = Observer(10.3);
        // A single observer at the origin.
        observer.Position = new MutablePoint2D(0, 0);
        var s = new GlareRatingPointChartSettings(observer, 600, 0.5, 1.5);
        string file = Path.Combine(Path.GetTempPath(), $"glare-{Guid.NewGuid()}.xml");
        new XDocument(s.ToXml()).Save(file);

        var back = GlareRatingPointChartSettings.CreateFromXml(file);
        File.Delete(file);

        // Radius trace: (10.3 − 10) · 100 = 30.
        Assert.Equal((600, 0.5, 1.5, 30), (back.TargetSize, back.RefCoordSysZRotation, back.BuildingRotation, back.Radius));
    }

    [Fact]
    public void Glare_rating_grid_places_observers_on_a_grid_turned_about_its_centre()
    {
        // Radius (20.2 - 10)·100 = 1020 from the largest critical value; gaps 1 and 2 radii.
        var s = new GlareRatingGridChartSettings([Observer(20.2), Observer(20.2)],
            2, 1, 2.0, 4.0, false, false, Math.PI / 2, 500, 0, 0);

        Assert.Equal((1020, 1020, 2040), (s.Radius, s.PointDistanceX, s.PointDistanceY));
        Assert.Equal((2 * 2040 + 3 * 1020, 2040 + 2 * 2040), (s.Width, s.Height));
        // A quarter turn about the centre (3570, 3060) swaps the extents: 6120 wide, 7140 high.
        var box = s.GetViewport();
        // Around the centre (3570, 3060), half extents of 3060 and 3570 give 3570 − 3060 = 510 and
        // 3570 + 3060 = 6630 horizontally, and 3060 − 3570 = −510 and 3060 + 3570 = 6630
        // vertically.
        Assert.Equal((510, -510, 6630, 6630), (box.Left, box.Top, box.Right, box.Bottom));
        // The first cell centre (2040, 3060) turns to (3570, 1530).
        Assert.Equal((3570, 1530), (s.Observers[0].Position.X, s.Observers[0].Position.Y));
    }

    [Theory]
    [InlineData(0, 100, 5, ScaleMode.Automatic, new[] { 0.0, 20, 40, 60, 80, 100 })]
    [InlineData(-1, 1, 4, ScaleMode.Automatic, new[] { -1, -0.5, 0, 0.5, 1 })]
    [InlineData(0, 100, 5, ScaleMode.UserDefined, new double[0])] // user-defined axes get no ticks
    [InlineData(10, 0, 5, ScaleMode.Automatic, new double[] { 0, 0, 0, 0, 0, 0 })] // reversed limits keep the ticks made before the limits were set
    public void Axis_ticks_split_the_range_into_equal_steps(double min, double max, int steps, ScaleMode mode, double[] ticks)
    {
        // The limits, step count and scale mode decide the ticks; the caption and the next
        // argument play no part in these checks.
        var axis = new Axis(min, max, steps, "x", 1, mode);

        // 0 to 100 in 5 steps gives a step of 20 and six ticks, both ends included. −1 to 1 in 4
        // steps gives 0.5.
        Assert.Equal(ticks, axis.ScaleParts);
        // Range is the absolute difference, so the reversed limits 10..0 still give 10.
        Assert.Equal(Math.Abs(max - min), axis.Range);
    }

    [Fact]
    public void Size2d_adds_subtracts_and_truncates_to_whole_numbers()
    {
        var a = new Size2D(10.5f, 5f);
        var b = new Size2D(12f, 3.25f);

        Assert.Equal(new Size2D(22.5f, 8.25f), a + b);
        Assert.Equal(new Size2D(-1.5f, 1.75f), Size2D.Subtract(a, b));
        // (−1.5, 1.75) truncates toward zero to (−1, 1).
        Assert.Equal(new Size2DI(-1, 1), (a - b).ToSizeI());
        Assert.Equal(new Point2D(10.5f, 5f), (Point2D)a);
        Assert.Equal(new Size2D(3f, 4f), (Size2D)new Size2DI(3, 4));
        // 3e9 exceeds int.MaxValue, so the conversion to whole numbers is checked and throws.
        Assert.Throws<OverflowException>(() => new Size2D(3e9f, 0).ToSizeI());
    }

    [Theory]
    [InlineData(10, 0, 5, 5, true)] // touching edges collide
    [InlineData(5, 5, 2, 2, true)]
    [InlineData(10.1, 0, 5, 5, false)]
    [InlineData(0, -6, 10, 5, false)]
    public void Bounding_boxes_collide_when_they_overlap_or_touch(double x, double y, double w, double h, bool collide)
    {
        // A box at (0,0), 10 wide and 10 high. (0,−6,10,5) ends at y = −1, one short of its top
        // edge. (10.1,0,...) starts 0.1 past its right edge.
        var box = new BoundingBox2D(0, 0, 10, 10);

        Assert.Equal(collide, box.IsCollidingWith(new BoundingBox2D(x, y, w, h)));
        // The check is repeated the other way round, so the result must not depend on which box
        // asks.
        Assert.Equal(collide, new BoundingBox2D(x, y, w, h).IsCollidingWith(box));
    }

    [Theory]
    [InlineData(12, 16)]
    [InlineData(10, 13)] // 13.33 truncated
    [InlineData(0.7, 0)]
    public void Viewport_converts_points_to_pixels_at_96_dpi(double pt, int px)
    {
        // Pixels are pt · 96 / 72, truncated: 12 → 16, 10 → 13.33 → 13, 0.7 → 0.93 → 0.
        Assert.Equal(px, new Viewport().PtToPx(pt));
    }
}
