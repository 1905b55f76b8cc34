/*
 * Tests the polar light distribution chart built from parsed photometry files. Each test parses a
 * file from the data/photometry folder next to the test binaries and wraps it in a chart with a
 * 400 by 300 canvas. It then either inspects the shapes the chart puts on its canvas or renders
 * the chart with the renderer a GfxFormat picks, decoding the bytes per format. Create must run
 * before the canvas is read. Photometry without flux parses only when zero flux is allowed, and
 * the chart then draws nothing unless its settings ask for an empty chart.
 */
using System.Xml.Linq;
using Landeno.PhotometrySuite.Charts.Abstractions.GfxBase;
using Landeno.PhotometrySuite.Charts.Abstractions.Settings;
using Landeno.PhotometrySuite.Charts.LightDistributionChart;
using Landeno.PhotometrySuite.Core.Enums;
using Landeno.PhotometrySuite.Core.Interfaces;
using Landeno.PhotometrySuite.Core.Models;
using Landeno.PhotometrySuite.Gfx.FormatExtensions;
using Landeno.PhotometrySuite.Import.Enums;
using Landeno.PhotometrySuite.Import.Parser;
using SkiaSharp;

namespace Program.Tests;

public class PolarChartTests
{
    /// <summary>
    /// Loads a file from data/photometry under the output folder with no validation; allowZero lets
    /// a file whose luminous flux is zero parse at all, which the zero-flux test needs.
    /// </summary>
    internal static IPhotometryData Parse(string name, bool allowZero = false)
    {
        var parser = new PhotometryParser(LorReturnMode.ReturnAny);
        parser.AllowLuminousFluxZero(allowZero);
        return parser.Parse(Path.Combine(AppContext.BaseDirectory, "data", "photometry", name), Validate.None, false, 0.05);
    }

    /// <summary>
    /// Every chart from this helper has a 400 by 300 canvas, the size the format test expects back.
    /// OtherFlux 0 keeps intensities in cd/klm, while a positive value switches the chart to cd
    /// scaled to that flux.
    /// </summary>
    private static PolarLdcChart Chart(string name, double otherFlux = 0) =>
        new(Parse(name), new PolarLdcSettings { Dimensions = new CanvasSize(400, 300), OtherFlux = otherFlux });

    [Theory]
    [InlineData(GfxFormat.Svg)]
    [InlineData(GfxFormat.Png)]
    [InlineData(GfxFormat.Jpeg)]
    [InlineData(GfxFormat.Xaml)]
    [InlineData(GfxFormat.Eps)]
    public void Diagram_in_each_format_has_the_size_set(GfxFormat format)
    {
        // As 004's Exporter: the renderer gets a chart that is not created yet.
        var bytes = format.GetRenderer().SaveToByteArray(Chart("symmetric.ldt"));

        // SVG carries lower-case size attributes and XAML capitalised ones; these names are used
        // only by the XML branch below.
        var (w, h) = format == GfxFormat.Svg ? ("width", "height") : ("Width", "Height");
        (int, int) size = format switch
        {
            GfxFormat.Png or GfxFormat.Jpeg => SKBitmap.Decode(bytes) is var b ? (b.Width, b.Height) : default,
            GfxFormat.Eps => System.Text.Encoding.Latin1.GetString(bytes).Contains("\n%%BoundingBox: 0 0 400 300\n") ? (400, 300) : default,
            _ => XElement.Load(new MemoryStream(bytes)) is var x ? ((int)x.Attribute(w)!, (int)x.Attribute(h)!) : default,
        };
        // PNG and JPEG are measured by decoding the bitmap, and SVG and XAML by the root element's
        // attributes. EPS yields (400, 300) only when that exact BoundingBox line is in the
        // Latin-1 text, otherwise (0, 0), which then fails here.
        Assert.Equal((400, 300), size);
    }

    [Fact]
    public void Curves_follow_the_intensities_of_their_planes()
    {
        // symmetric.ldt: C0/C180 200 190 170 140 100 50 0 and C90/C270 200 180 150 110 60 20 0 cd/klm
        // at gamma 0, 15 .. 90. Imax 200 gives four circles of 50; a curve point lies I / 200 of the
        // outer radius from the centre, C on the right (point index gamma), C+180 on the left (360 - gamma).
        var chart = Chart("symmetric.ldt");
        Assert.True(chart.Create());
        // The largest circle is the outer ring; its centre is the diagram centre and its radius
        // the full scale used by Relative.
        var outer = chart.Canvas!.Childrens.OfType<Circle>().MaxBy(c => c.Radius)!;
        // Only intensity curves have 361 points, one per degree from 0 to 360 inclusive, which
        // sets them apart from grid lines.
        var curves = chart.Canvas.Childrens.OfType<Polyline>().Where(p => p.Points.Count == 361).ToList();
        // Distance from the centre as a fraction of the outer radius, so I / Imax for a curve
        // point.
        double Relative(Point2D p) => Math.Sqrt(Math.Pow(p.X - outer.X, 2) + Math.Pow(p.Y - outer.Y, 2)) / outer.Radius;

        Assert.Equal(4, chart.Canvas.Childrens.OfType<Circle>().Count());
        // The first curve is red and the second blue, and the index checks below rely on this
        // order.
        Assert.Equal([LandenoColors.Red, LandenoColors.Blue], curves.Select(c => c.StrokeAndFillStyle.StrokeColor));
        // Point 30 is gamma 30 on the C0 side and point 330 is gamma 30 on the C180 side; both
        // read 170 of 200, i.e. 0.85.
        Assert.Equal(170 / 200.0, Relative(curves[0].Points[30]), 4);
        Assert.Equal(170 / 200.0, Relative(curves[0].Points[330]), 4);
        // Point 60 of the second curve sits on a measured value: 60 of 200 gives 0.3.
        Assert.Equal(60 / 200.0, Relative(curves[1].Points[60]), 4);
        Assert.Equal((110 - 50 / 3.0) / 200, Relative(curves[1].Points[50]), 4); // 110 + (60 - 110) · 5/15
        // Points for gamma up to 90 lie right of the centre on the C side and left on the C+180
        // side; gamma 30 lies below the centre, since canvas Y grows downwards.
        Assert.True(curves[0].Points[60].X > outer.X && curves[0].Points[300].X < outer.X && curves[0].Points[30].Y > outer.Y);
        // Point 120 is gamma 120, where the curve is back at the centre.
        Assert.Equal(0, Relative(curves[0].Points[120]), 4);

        // Rasterised: the light yellow fill is below the centre, where the light goes, and not above.
        using var png = SKBitmap.Decode(GfxFormat.Png.GetRenderer().SaveToByteArray(chart));
        // The samples sit 5 px off the vertical axis line, at 0.8 of the radius below and above
        // the centre; below is inside the curve, whose nadir reaches the full radius.
        var below = png.GetPixel((int)outer.X + 5, (int)(outer.Y + 0.8 * outer.Radius));
        var above = png.GetPixel((int)outer.X + 5, (int)(outer.Y - 0.8 * outer.Radius));
        // Light yellow means high red and green but lower blue; the pixel above the centre must
        // show a background with high blue instead.
        Assert.True(below.Red > 240 && below.Green > 240 && below.Blue < 235, below.ToString());
        Assert.True(above.Blue > 240, above.ToString());
    }

    [Theory]
    [InlineData(0, "cd/klm", "50 100 150 200")]
    [InlineData(3000, "cd", "200 400 600")] // 200 cd/klm at the nadir are 600 cd for 3000 lm
    public void Intensities_are_per_klm_or_scaled_to_the_other_flux(double otherFlux, string unit, string rings)
    {
        var chart = Chart("symmetric.ldt", otherFlux);
        chart.Create();
        // The texts hold both the unit label and the ring labels.
        var texts = chart.Canvas!.Childrens.OfType<Text>().Select(t => t.Content).ToList();

        Assert.Contains(unit, texts);
        // Ring labels are the all-digit texts in canvas order: four rings of 50 in cd/klm, or
        // three of 200 in cd once the values are scaled by 3000 / 1000.
        Assert.Equal(rings, string.Join(" ", texts.Where(t => t.All(char.IsDigit))));
    }

    [Fact]
    public void Photometry_without_flux_gives_no_chart_unless_an_empty_one_is_asked_for()
    {
        // The chart keeps this settings object, so changing it after construction affects the next
        // Create call.
        var settings = new PolarLdcSettings();
        var chart = new PolarLdcChart(Parse("zero.ldt", allowZero: true), settings);
        // With zero flux, Create fails and leaves no canvas, and the renderer's TrySave refuses
        // the chart.
        Assert.False(chart.Create());
        Assert.Null(chart.Canvas);
        Assert.False(GfxFormat.Svg.GetRenderer().TrySaveToByteArray(chart, out _));

        // Asking for an empty chart lets Create succeed, but no 361-point curve is drawn.
        settings.DoCreateEmptyChartWhenLuminaireFluxIsZero = true;
        Assert.True(chart.Create());
        Assert.DoesNotContain(chart.Canvas!.Childrens.OfType<Polyline>(), p => p.Points.Count == 361);
        // Bmp has no renderer, and GetRenderer throws for it.
        Assert.Throws<ArgumentOutOfRangeException>(() => GfxFormat.Bmp.GetRenderer());
    }
}
