/*
 * Each command parses a photometry file through one shared parser setup and produces output from
 * it. The outputs are a polar distribution chart saved in five graphic formats, an LDT export
 * parsed again and compared with its source, and LiTG zonal fluxes and direct ratios set against
 * the ratios stored in the file.
 */
using System.Globalization;
using System.Text;
using Landeno.PhotometrySuite.Analytics.LiTG;
using Landeno.PhotometrySuite.Charts.Abstractions.GfxBase;
using Landeno.PhotometrySuite.Charts.Abstractions.Settings;
using Landeno.PhotometrySuite.Charts.LightDistributionChart;
using Landeno.PhotometrySuite.Core.Enums;
using Landeno.PhotometrySuite.Core.Interfaces;
using Landeno.PhotometrySuite.Export;
using Landeno.PhotometrySuite.Gfx.FormatExtensions;
using Landeno.PhotometrySuite.Import.Enums;
using Landeno.PhotometrySuite.Import.Parser;

static class PhotometryOutputCommands
{
    /// <summary>
    /// Every command uses this setup, so the LDT round trip compares two files read the same way.
    /// </summary>
    private static IPhotometryData Parse(string file) => new PhotometryParser(LorReturnMode.ReturnAny).Parse(file, Validate.None, false, 0.05);

    [Command("polar-ldc", "<photometry file> <width> <height> <out prefix> [flux lm]  (polar diagram as .svg .png .jpeg .xaml .eps)")]
    static void Polar(string[] args)
    {
        // Width and height must be integers. An optional fifth argument sets OtherFlux and is read
        // with the invariant culture, so 1200.5 parses alike on every locale.
        var settings = new PolarLdcSettings { Dimensions = new CanvasSize(int.Parse(args[1]), int.Parse(args[2])), DoAutoscaleFontSizeAndLineThickness = true };
        if (args.Length > 4)
            settings.OtherFlux = double.Parse(args[4], CultureInfo.InvariantCulture);
        var chart = new PolarLdcChart(Parse(args[0]), settings);
        foreach (var format in new[] { GfxFormat.Svg, GfxFormat.Png, GfxFormat.Jpeg, GfxFormat.Xaml, GfxFormat.Eps })
        {
            // The prefix out gives out.svg, out.png, out.jpeg, out.xaml and out.eps.
            var path = $"{args[3]}.{format.ToString().ToLowerInvariant()}";
            format.GetRenderer().SaveToFile(chart, path, true);
            Console.WriteLine($"{format}: {path}, {new FileInfo(path).Length} bytes");
        }
        // The SVG was written in the loop just above, so this shows TrySaveToFile's result when
        // the file exists and overwriting is off.
        Console.WriteLine($"TrySaveToFile over {args[3]}.svg without overrideFile: {GfxFormat.Svg.GetRenderer().TrySaveToFile(chart, $"{args[3]}.svg", false)}");
        Console.WriteLine($"canvas {chart.Canvas!.RenderWidth} x {chart.Canvas.RenderHeight}, {chart.Canvas.Childrens.Count} shapes: "
            + string.Join(", ", chart.Canvas.Childrens.GroupBy(s => s.GetType().Name).Select(g => $"{g.Count()} {g.Key}")));
    }

    [Command("ldt-export", "<photometry file> <out.ldt>  (writes the photometry as LDT and reads it back)")]
    static void LdtExport(string[] args)
    {
        var data = Parse(args[0]);
        File.WriteAllBytes(args[1], new LdtExport().ExportAsByteArray(data, Encoding.Default));
        var back = Parse(args[1]);
        // Only the first LEO of each file is compared.
        var (a, b) = (data.ReadModel.Leos[0], back.ReadModel.Leos[0]);
        Console.WriteLine($"wrote {args[1]}: {new FileInfo(args[1]).Length} bytes, {a.LdtSymmetry}, {a.CAngles.Length} C planes x {a.GAngles.Length} gamma angles");
        Console.WriteLine($"read back: {back.ReadModel.Manufacturer} | {back.ReadModel.ProductName} | {back.ReadModel.ProductNumber}, symmetry {b.LdtSymmetry}");
        // SequenceEqual needs every value to be exactly equal, so any change from the text round
        // trip shows as false, while flux and LOR are compared only at two and four decimals.
        Console.WriteLine($"intensities equal: {a.IValues.SequenceEqual(b.IValues)}, C angles equal: {a.CAngles.SequenceEqual(b.CAngles)}, "
            + $"flux {data.Calculations.IntegratedFluxes.Sum:F2} -> {back.Calculations.IntegratedFluxes.Sum:F2} lm, "
            + $"LOR {data.Calculations.GetLightOutputRatio():F4} -> {back.Calculations.GetLightOutputRatio():F4}");
    }

    [Command("direct-ratios", "<photometry file>  (LiTG zonal fluxes and direct ratios for the room indices 0.6 .. 5)")]
    static void DirectRatios(string[] args)
    {
        var data = Parse(args[0]);
        var litg = new LiTGMethod();
        Console.WriteLine("zonal fluxes (10° zones from the nadir): " + string.Join(" ", litg.GetZonalFluxes(data).Select(f => f.ToString("F1", CultureInfo.InvariantCulture))));
        var direct = litg.GetDirectLuminousFluxes(data);
        var fluxes = data.Calculations.IntegratedFluxes;
        // The divisor follows the photometry's kind: Below for absolute, NormalizedBelow for
        // relative. For example, a workplane value of 450 over 600 prints 0.750.
        var downward = data.ReadModel.Leos[0].IsAbsolutePhotometry ? fluxes.Below : fluxes.NormalizedBelow;
        // The loop reads ten entries from each of the three arrays, printed as room index 1 to 10;
        // arrays with fewer entries throw.
        for (var i = 0; i < 10; i++)
            Console.WriteLine($"room index {i + 1,2} of 10: workplane {direct.ValuesForWorkplane[i],8:F1}, ceiling {direct.ValuesForCeiling[i],7:F1}, "
                + $"direct ratio {direct.ValuesForWorkplane[i] / downward:F3} (file: {data.ReadModel.DirectRatios[i]:F3})");
    }
}
