/*
 * Checks the photometry parser and its calculations against hand-worked values from the sample
 * files. It covers parsing by path or stream, flux integration, the light output ratio under each
 * LorReturnMode, symmetry expansion, beam angles, linear and cubic-spline interpolation, and
 * conversion to absolute values. It also covers zero-flux handling and file-type detection by
 * extension and by content. Every parse uses a new parser built with the mode under test, and the
 * same 0.05 as the last argument.
 */
using Landeno.PhotometrySuite.Core.Enums;
using Landeno.PhotometrySuite.Core.Interfaces;
using Landeno.PhotometrySuite.Core.Models;
using Landeno.PhotometrySuite.Import;
using Landeno.PhotometrySuite.Import.Detector;
using Landeno.PhotometrySuite.Import.Enums;
using Landeno.PhotometrySuite.Import.Parser;

namespace Program.Tests;

public class PhotometryTests
{
    /// <summary>
    /// Resolves a sample file copied next to the test binaries.
    /// </summary>
    private static string Data(string name) => Path.Combine(AppContext.BaseDirectory, "data", "photometry", name);

    /// <summary>
    /// Parses a path without validation and keeps relative values (false); Fallback is the default
    /// mode.
    /// </summary>
    private static IPhotometryData ParsePath(string name, LorReturnMode mode = LorReturnMode.Fallback) =>
        new PhotometryParser(mode).Parse(Data(name), Validate.None, false, 0.05);

    // As 006's PictureRepository: the 3-argument stream form.
    private static IPhotometryData ParseStream(string name, LorReturnMode mode = LorReturnMode.ReturnAny)
    {
        // Reads the whole file into memory and disposes the stream once parsing returns.
        using var stream = new MemoryStream(File.ReadAllBytes(Data(name)));
        return new PhotometryParser(mode).Parse(stream, false, 0.05);
    }

    [Fact]
    public void Ldt_by_path_gives_model_and_hand_checked_figures()
    {
        // rotational.ldt: 100 cd/klm from gamma 0 to 90, one plane, 1000 lm of lamps, LORL 62.8 %.
        // By hand: flux below = 2π · 100 · (cos 0° − cos 90°) = 628.32 lm, none above.
        var data = ParsePath("rotational.ldt");
        var fluxes = data.Calculations.IntegratedFluxes;

        // 200π = 628.32 lm, the hand result; 628.32 / 1000 lm of lamps gives the 0.628 output
        // ratio.
        Assert.Equal(200 * Math.PI, fluxes.Below, 6);
        Assert.Equal(0, fluxes.Above);
        Assert.Equal(LdcType.BelowZero, fluxes.LdcType);
        Assert.Equal(1.0, fluxes.GetDownwardPercentage());
        Assert.Equal(0.628, data.Calculations.GetLightOutputRatio(), 6);
        Assert.Equal(new(0, 0), data.Calculations.GetCgOfMaxIntensity());
        Assert.Equal(LdtSymmetry.C, data.ReadModel.Leos[0].LdtSymmetry);
        // With rotational symmetry, any C angle gives the single plane's 100 up to gamma 90, and 0
        // beyond it.
        Assert.Equal(100, data.Calculations.GetIntensity(InterpolationType.Linear, 123, 45));
        Assert.Equal(0, data.Calculations.GetIntensity(InterpolationType.Linear, 0, 120));

        var model = data.ReadModel;
        Assert.Equal(("Landeno Test Lab", "Round downlight", "DL-100", "R-001"),
            (model.Manufacturer, model.ProductName, model.ProductNumber, model.Metadata.ReportNumber));
        // Luminaire length, width and height, then the luminous-area length of 80.
        Assert.Equal((100.0, 0.0, 50.0, 80.0), (model.Length, model.Width, model.Height, data.LeoLength));
        Assert.Equal(LdtGeometry.C_Plane_Circular, model.Geometry);
        var lamp = model.Equipments.Single();
        Assert.Equal((1, "LED module", 1000.0, "3000 K", "80", 12.0),
            (lamp.Count, lamp.LampName, lamp.LuminousFlux, lamp.CCT, lamp.CRI, lamp.ConnectedLoad));
        // Index 9 is the last of the ten direct ratios.
        Assert.Equal(0.76, model.DirectRatios[9]);
    }

    [Fact]
    public void Ldt_symmetric_to_C0_C180_is_mirrored_and_gives_beam_angles()
    {
        // Planes C0, C90, C180 are given; C270 mirrors C90. Half of 200 cd/klm is reached at
        // gamma 60 in C0/C180 (beam 120°) and at 45 + 15·(110−100)/(110−60) = 48 in C90 (beam 96°).
        var data = ParsePath("symmetric.ldt");
        var calc = data.Calculations;

        Assert.Equal([0, 90, 180, 270], data.ReadModel.Leos[0].CAngles);
        // C270 is not in the file, yet it equals the mirrored C90.
        Assert.Equal(calc.GetIntensity(InterpolationType.Linear, 90, 50), calc.GetIntensity(InterpolationType.Linear, 270, 50));
        Assert.True(calc.TryGetBeamAngleForCPlane(0, out var beamC0));
        Assert.True(calc.TryGetBeamAngleForCPlane(90, out var beamC90));
        Assert.Equal(120, beamC0, 6);
        Assert.Equal(96, beamC90, 6);
        // The factor is 2000 lm of lamps / 1000 = 2, so with true the 190 at C0 G15 becomes 380.
        Assert.Equal(2, calc.GetIntensityFactor());
        Assert.Equal(380, calc.GetIntensity(InterpolationType.Linear, 0, 15, true));
    }

    [Fact]
    public void Interpolation_linear_and_cubic_spline_between_planes()
    {
        // C45 G22.5 of symmetric.ldt. Linear: (180 + 165) / 2. Catmull-Rom in G gives 181.25 (C0,
        // C180) and 166.25 (C90, C270); in C between them: ½(362.5 − 22.5 + 7.5) = 173.75.
        var calc = ParsePath("symmetric.ldt").Calculations;

        Assert.Equal(172.5, calc.GetIntensity(InterpolationType.Linear, 45, 22.5), 9);
        Assert.Equal(173.75, calc.GetIntensity(InterpolationType.CubicSpline, 45, 22.5), 9);
        // On a grid point, cubic spline returns the stored value exactly.
        Assert.Equal(150, calc.GetIntensity(InterpolationType.CubicSpline, 90, 30), 9);
    }

    [Theory]
    [InlineData("symmetric.ldt", LorReturnMode.ReturnMatchingLor, 0.536637)] // integrated; the declared 0.8 does not match
    [InlineData("symmetric.ldt", LorReturnMode.Fallback, 0.8)]
    [InlineData("symmetric.ldt", LorReturnMode.ReturnAny, 0.8)]
    [InlineData("rotational.ldt", LorReturnMode.ReturnMatchingLor, 0.628)] // 0.6283 integrated, within 5 %
    [InlineData("quadrant.ies", LorReturnMode.Fallback, 1.0)] // absolute, none declared
    [InlineData("quadrant.ies", LorReturnMode.ReturnAny, 0.0)]
    public void Light_output_ratio_follows_the_return_mode(string file, LorReturnMode mode, double expected)
    {
        // ReturnMatchingLor falls back to the integrated ratio when the declared one does not
        // match, while Fallback and ReturnAny keep the declared 0.8. For the absolute IES with
        // none declared, Fallback gives 1 and ReturnAny gives 0.
        Assert.Equal(expected, ParsePath(file, mode).Calculations.GetLightOutputRatio(), 5);
    }

    [Fact]
    public void Ies_from_stream_is_absolute_with_quadrant_symmetry_expanded()
    {
        // Lateral 0 and 90 only; candela × multiplier 2. C180 mirrors C0, C270 mirrors C90.
        var data = ParseStream("quadrant.ies");
        var calc = data.Calculations;

        Assert.True(data.ReadModel.Leos[0].IsAbsolutePhotometry);
        Assert.Equal(LdtSymmetry.C4, data.ReadModel.Leos[0].LdtSymmetry);
        // At gamma 45, C180 mirrors C0 and C270 mirrors C90, giving 160 and 120, already
        // multiplied by 2.
        Assert.Equal(160, calc.GetIntensity(InterpolationType.Linear, 180, 45));
        Assert.Equal(120, calc.GetIntensity(InterpolationType.Linear, 270, 45));
        Assert.Equal(LdcType.TypeC, calc.IntegratedFluxes.LdcType);
        // Some flux goes upward, so the distribution is TypeC rather than BelowZero.
        Assert.True(calc.IntegratedFluxes.Above > 0);
        Assert.Equal("Up-down light with quadrant symmetry", data.ReadModel.ProductName);
        Assert.Equal((400.0, 200.0), (data.LuminaireLength, data.LuminaireWidth));
        // C0: half of 200 between gamma 45 (160) and 90 (80): 45 + 45·60/80 = 78.75.
        Assert.True(calc.TryGetBeamAngleForCPlane(0, out var beam));
        // The beam is twice the half-intensity gamma: 2 · 78.75 = 157.5.
        Assert.Equal(157.5, beam, 6);
    }

    [Fact]
    public void Convert_to_absolute_scales_by_lamp_flux()
    {
        using var stream = File.OpenRead(Data("symmetric.ldt"));
        // Passing true converts to absolute values: C0 G0 becomes 400, twice the relative 200,
        // while the integrated flux below matches the relative parse.
        var data = new PhotometryParser(LorReturnMode.Fallback).Parse(stream, Validate.None, true, 0.05);

        Assert.True(data.ReadModel.Leos[0].IsAbsolutePhotometry);
        Assert.Equal(400, data.Calculations.GetIntensity(InterpolationType.Linear, 0, 0));
        Assert.Equal(ParsePath("symmetric.ldt").Calculations.IntegratedFluxes.Below, data.Calculations.IntegratedFluxes.Below, 6);
    }

    [Fact]
    public void Zero_flux_passes_only_when_allowed()
    {
        var parser = new PhotometryParser(LorReturnMode.ReturnAny);
        // By default a zero-flux file fails, with the specific cause as the inner exception.
        // AllowLuminousFluxZero(true) on the same parser lets it through with a zero sum.
        var e = Assert.Throws<ParserException>(() => parser.Parse(Data("zero.ldt"), Validate.None, false, 0.05));
        Assert.IsType<LuminaireFluxIsZeroException>(e.InnerException);

        parser.AllowLuminousFluxZero(true);
        Assert.Equal(0, parser.Parse(Data("zero.ldt"), Validate.None, false, 0.05).Calculations.IntegratedFluxes.Sum);
    }

    [Theory]
    [InlineData("not a photometry\n1\n2\n")]
    [InlineData("Lab\n1\n1\n4\n90\n7\n15\nR\nN\nNo\nf.ldt\nd\n100\n0\n50\n80\n0\n0\n0\n0\n0\n100\n62\n1\n0\n1\n1\n")]
    public void Unreadable_content_throws_parser_exception(string text)
    {
        // Both plain text and an incomplete LDT-like text fail as ParserException from the stream
        // form.
        using var stream = new MemoryStream(System.Text.Encoding.UTF8.GetBytes(text));
        Assert.Throws<ParserException>(() => new PhotometryParser(LorReturnMode.Fallback).Parse(stream, false, 0.05));
    }

    [Theory]
    [InlineData("a/b.LDT", PhotometryFileType.Eulumdat)]
    [InlineData("b.ies", PhotometryFileType.Ies)]
    [InlineData("c.cib", PhotometryFileType.CibseTm14)]
    [InlineData("d.ltl", PhotometryFileType.Ltli)]
#pragma warning disable CS0618
    [InlineData("e.txt", PhotometryFileType.Unknown)]
#pragma warning restore CS0618
    public void Type_by_extension(string file, PhotometryFileType expected)
    {
        Assert.Equal(expected, new PhotometryFileTypeDetector().GetPhotometryTypeByExtension(file));
    }

    [Theory]
    [InlineData("symmetric.ldt", PhotometryFileType.Eulumdat)]
    [InlineData("quadrant.ies", PhotometryFileType.Ies)]
#pragma warning disable CS0618
    [InlineData(null, PhotometryFileType.Unknown)]
#pragma warning restore CS0618
    public void Type_by_content_leaves_the_stream_where_it_was(string? file, PhotometryFileType expected)
    {
        var bytes = file is null ? System.Text.Encoding.UTF8.GetBytes("name;value\nx;1\n") : File.ReadAllBytes(Data(file));
        using var stream = new MemoryStream(bytes);

        Assert.Equal(expected, new PhotometryFileTypeDetector().GetPhotometryTypeByContent(stream));
        // Detection reads from the stream but must leave it at its start, so the same stream can
        // still be parsed afterwards.
        Assert.Equal(0, stream.Position);
    }

    [Fact]
    public void Distribution_built_as_004_factory_does_serves_as_calculator()
    {
        // 004's PhotometrySuiteFactory: full planes, relative, lamp flux 2000; 004 casts it.
        ILightDistribution ld = new LightDistribution(null, [0, 180], [0, 90], [300, 100, 200, 0], LdtSymmetry.D, 2000, false, 0.05);
        var calc = (ILightDistributionCalculator)ld;
        var data = new PhotometryData(new LightEmittingObject(ld, 100, 100, 0, 0, 0, 0), LorReturnMode.ReturnAny);

        // C90 lies halfway between C0 (300) and C180 (200) at gamma 0, giving 250. With absolute
        // scaling, C180 G0 is 200 · 2 = 400.
        Assert.Equal(250, calc.GetIntensity(InterpolationType.Linear, 90, 0));
        Assert.Equal(400, calc.GetIntensity(InterpolationType.Linear, 180, 0, true));
        // The maximum, 300, lies at C0 G0.
        Assert.Equal(new(0, 0), data.Calculations.GetCgOfMaxIntensity());
        // LeoWidth reads back the 100 given to the light-emitting object.
        Assert.Equal(100, data.LeoWidth);
    }
}
