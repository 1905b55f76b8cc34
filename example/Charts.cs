/*
 * Console commands that exercise chart settings and geometry types: UGR table defaults and a copy
 * at another canvas size, glare-rating grid settings round-tripped through an XML file, axis
 * ticks, 2D size arithmetic, bounding-box collision and point-to-pixel conversion. A second class
 * derives isolux chart defaults from a parsed LDT or IES file. Every command reads its numbers
 * from the argument array by position.
 */
using System.Globalization;
using System.Xml.Linq;
using Landeno.PhotometrySuite.Charts.Abstractions.GfxBase;
using Landeno.PhotometrySuite.Charts.Abstractions.Models;
using Landeno.PhotometrySuite.Charts.Abstractions.Settings;

static class ChartsCommands
{
    private static double D(string s) => double.Parse(s, CultureInfo.InvariantCulture);

    [Command("ugr-settings", "[width height]  (UGR table settings: defaults, then a copy at another canvas size)")]
    static void UgrSettings(string[] args)
    {
        var s = new UgrTableSettings();
        Print("defaults", s);
        if (args.Length < 2) return;
        // The copy constructor takes the other settings and the initializer then replaces only the
        // canvas size, so the two printouts can be compared field by field.
        var copy = new UgrTableSettings(s) { Dimensions = new CanvasSize(int.Parse(args[0]), int.Parse(args[1])) };
        Print("copy", copy);
    }

    private static void Print(string title, UgrTableSettings s)
    {
        Console.WriteLine($"{title}: canvas {s.Dimensions}, scale {s.ScaleFactor:F3}, fonts {s.FontSizeHugeInPt:F2}/{s.FontSizeNormalInPt:F2}/{s.FontSizeSmallInPt:F2} pt {s.FontName}, frame {s.FrameWidth:F2} {s.FrameColor}");
        Console.WriteLine($"  captions: {s.TextForHeader} | {s.TextForWalls}, {s.TextForCeiling}, {s.TextForFloor} | {s.TextForCrosswiseColumn} | {s.TextForEndwiseColumn} | {s.TextForFooter}");
        // Reflections is a 2D array; only the three entries of its first row are printed.
        Console.WriteLine($"  reflections row 1: {s.Reflections[0, 0]} {s.Reflections[0, 1]} {s.Reflections[0, 2]}, header style {s.TableHeader.FontWeight} {s.TableHeader.TextAlignment} {s.TableHeader.FontSize} pt");
    }

    [Command("glare-grid-xml", "<file.xml> <countX> <countY> <distX> <distY> <rotationRad> <critical>...  (glare-rating grid settings written to XML and read back)")]
    static void GlareGridXml(string[] args)
    {
        // Each critical value becomes one valid observer whose calculation result holds that same
        // value and a single zero.
        var observers = args[6..].Select(c => new GlareRatingObserverData
        {
            CriticalValue = D(c), IsValid = true, GlareRatingCalcResult = new GlareRatingCalcResult([D(c)], [0.0], 0),
        }).ToList();
        // The observers, the X and Y point counts, the X and Y distances and the rotation come
        // from the arguments; the remaining booleans and numbers are fixed.
        var s = new GlareRatingGridChartSettings(observers, int.Parse(args[1]), int.Parse(args[2]), D(args[3]), D(args[4]),
            false, false, D(args[5]), 1000, 0, 0);
        // The settings are written to the file first, so CreateFromXml reads the same file back
        // and the loop below prints both for comparison.
        new XDocument(s.ToXml()).Save(args[0]);
        var back = GlareRatingGridChartSettings.CreateFromXml(args[0]);
        foreach (var (name, g) in new[] { ("written", s), ("read back", back) })
        {
            var box = g.GetViewport();
            Console.WriteLine($"{name}: radius {g.Radius}, gaps {g.PointDistanceX}/{g.PointDistanceY}, size {g.Width}x{g.Height}, viewport {box.Left},{box.Top} to {box.Right},{box.Bottom}");
            Console.WriteLine($"  observers at {string.Join(" ", g.Observers.Select(o => $"({o.Position.X}, {o.Position.Y})"))}");
        }
    }

    [Command("axis", "<min> <max> <steps>  (tick values of a number line)")]
    static void AxisTicks(string[] args)
    {
        var axis = new Axis(D(args[0]), D(args[1]), int.Parse(args[2]), "axis", 2);
        Console.WriteLine($"{axis}: range {axis.Range}, ticks {string.Join(" ", axis.ScaleParts)}");
    }

    [Command("size2d", "<w1> <h1> <w2> <h2>  (sum, difference and whole-number size)")]
    static void Sizes(string[] args)
    {
        var a = new Size2D((float)D(args[0]), (float)D(args[1]));
        var b = new Size2D((float)D(args[2]), (float)D(args[3]));
        // The explicit cast turns the size into a point, printed as its X and Y.
        var p = (Point2D)a;
        Console.WriteLine($"a + b = {a + b}, a - b = {a - b}, (a - b) whole = {(a - b).ToSizeI()}, as point ({p.X}, {p.Y})");
    }

    [Command("bbox", "<x y w h> <x y w h>  (do two bounding boxes collide?)")]
    static void Collide(string[] args)
    {
        // All arguments become numbers: the first four form the first box as x, y, width and
        // height, and the next four form the second. Fewer than eight throw on indexing.
        var v = args.Select(D).ToArray();
        bool hit = new BoundingBox2D(v[0], v[1], v[2], v[3]).IsCollidingWith(new BoundingBox2D(v[4], v[5], v[6], v[7]));
        Console.WriteLine(hit ? "colliding" : "apart");
    }

    [Command("pt-to-px", "<pt>...  (font sizes in pt as viewport pixels)")]
    static void PtToPx(string[] args)
    {
        var viewport = new Viewport();
        Console.WriteLine(string.Join(", ", args.Select(a => $"{a} pt = {viewport.PtToPx(D(a))} px")));
    }
}

static class IsoluxCommands
{
    [Command("isolux-defaults", "<file.ldt|file.ies>  (isolux chart defaults computed for a photometry)")]
    static void IsoluxDefaults(string[] args)
    {
        // Parsed with fallback LOR mode, no validation and 0.05 as the last argument; the settings
        // constructor then derives the body, field, grid and thresholds from this data.
        var data = new Landeno.PhotometrySuite.Import.Parser.PhotometryParser(Landeno.PhotometrySuite.Core.Enums.LorReturnMode.Fallback)
            .Parse(args[0], Landeno.PhotometrySuite.Import.Enums.Validate.None, false, 0.05);
        var s = new IsoluxChartSettings(data);
        Console.WriteLine($"body {s.BodyShape} {s.XLengthBody} x {s.YLengthBody}, luminaire at {s.LumPosition}, light centre height {s.LightCenterHeight} m");
        Console.WriteLine($"field {s.XLength} x {s.YLength} m, grid {s.XCount} x {s.YCount}; axes '{s.TextForAbcissa}' / '{s.TextForMajorAxis}'");
        Console.WriteLine($"thresholds (lx): {string.Join(", ", s.IlluminanceThresholdValues)}");
        // Each configured plane prints its own text, followed by its width and dash style.
        foreach (var p in s.PlaneConfiguration)
            Console.WriteLine($"  {p}, width {p.Width}, dash {p.DashStyle}");
    }
}
