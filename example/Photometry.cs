/*
 * Parses an LDT or IES file and prints what the model and its calculations give: metadata,
 * equipment, the first LEO's angle grid, integrated fluxes, light output ratio, peak intensity,
 * beam angles in the C0 and C90 planes and one interpolated value. A second command compares
 * detection by extension with detection by content, then tries a parse that may allow zero
 * luminous flux.
 */
using Landeno.PhotometrySuite.Core.Enums;
using Landeno.PhotometrySuite.Core.Interfaces;
using Landeno.PhotometrySuite.Import;
using Landeno.PhotometrySuite.Import.Detector;
using Landeno.PhotometrySuite.Import.Enums;
using Landeno.PhotometrySuite.Import.Parser;

static class PhotometryCommands
{
    [Command("photometry-parse", "<file.ldt|file.ies> [stream]  (path form as 004's loader, or stream form as 006)")]
    static void Parse(string[] args)
    {
        var parser = new PhotometryParser(LorReturnMode.Fallback);
        IPhotometryData data;
        // Only a second argument of exactly "stream" reads an in-memory copy through the stream
        // overload; anything else uses the path overload.
        if (args.Length > 1 && args[1] == "stream")
        {
            using var stream = new MemoryStream(File.ReadAllBytes(args[0]));
            data = parser.Parse(stream, false, 0.05);
        }
        else
        {
            data = parser.Parse(args[0], Validate.None, false, 0.05);
        }

        var m = data.ReadModel;
        // Only the first LEO is printed.
        var leo = m.Leos[0];
        Console.WriteLine($"{m.Manufacturer} | {m.ProductName} | {m.ProductNumber} | report {m.Metadata.ReportNumber}");
        Console.WriteLine($"luminaire {m.Length} x {m.Width} x {m.Height} mm, {m.Geometry}; LEO {leo.Length} x {leo.Width} mm");
        foreach (var e in m.Equipments)
            Console.WriteLine($"lamps: {e.Count} x {e.LampName}, {e.LuminousFlux} lm, {e.CCT}, CRI {e.CRI}, {e.ConnectedLoad} W");
        Console.WriteLine($"symmetry {leo.LdtSymmetry}, C planes [{string.Join(" ", leo.CAngles)}], G [{string.Join(" ", leo.GAngles)}], {(leo.IsAbsolutePhotometry ? "absolute (cd)" : "relative (cd/klm)")}");
        var f = data.Calculations.IntegratedFluxes;
        Console.WriteLine($"flux below {f.Below:F1} lm, above {f.Above:F1} lm, sum {f.Sum:F1} lm; per klm {f.NormalizedBelow:F1}/{f.NormalizedAbove:F1}; down {f.GetDownwardPercentage():P1}, {f.LdcType}");
        Console.WriteLine($"light output ratio {data.Calculations.GetLightOutputRatio():F4}");
        var max = data.Calculations.GetCgOfMaxIntensity();
        // The intensity is evaluated again at the C and G angles that GetCgOfMaxIntensity
        // returned.
        Console.WriteLine($"Imax {data.Calculations.GetIntensity(InterpolationType.Linear, max.C, max.G):F1} at C{max.C} G{max.G}");
        foreach (var c in new[] { 0.0, 90.0 })
        {
            // The beam value is printed even when the call returns false, with a note added. Each
            // plane is shown with its opposite, so C90 prints as C90-C270.
            var ok = data.Calculations.TryGetBeamAngleForCPlane(c, out var beam);
            Console.WriteLine($"beam angle C{c}-C{c + 180}: {beam:F1}°{(ok ? "" : " (no half-intensity edge)")}");
        }
        Console.WriteLine($"I(C45,G22.5) linear {data.Calculations.GetIntensity(InterpolationType.Linear, 45, 22.5):F2}, spline {data.Calculations.GetIntensity(InterpolationType.CubicSpline, 45, 22.5):F2}");
    }

    [Command("photometry-detect", "<file> [allow-zero]")]
    static void Detect(string[] args)
    {
        var detector = new PhotometryFileTypeDetector();
        using var stream = new MemoryStream(File.ReadAllBytes(args[0]));
        Console.WriteLine($"by extension: {detector.GetPhotometryTypeByExtension(args[0])}");
        Console.WriteLine($"by content: {detector.GetPhotometryTypeByContent(stream)}");
        var parser = new PhotometryParser(LorReturnMode.ReturnAny);
        // Zero flux is allowed only for an exact "allow-zero" second argument.
        parser.AllowLuminousFluxZero(args.Length > 1 && args[1] == "allow-zero");
        try
        {
            parser.Parse(stream, false, 0.05);
            Console.WriteLine("parses: yes");
        }
        catch (ParserException e)
        {
            Console.WriteLine($"parses: no, {e.Message} ({e.InnerException?.GetType().Name})");
        }
    }
}
