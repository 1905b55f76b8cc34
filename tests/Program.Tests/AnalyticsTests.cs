/*
 * Tests the CIE flux-code helpers and the LMF lookup: zonal fluxes to a flux code and back, how Fc
 * is normalised, light types keyed by a code's leading decimals, and interpolation over an LMF
 * table.
 */
using Landeno.PhotometrySuite.Analytics.Abstractions;

namespace Program.Tests;

public class AnalyticsTests
{
    // Zonal fluxes of a relative photometry in lm per 1000 lm lamp flux.
    private static readonly CieFluxes Zonal = new() { Fc1 = 300, Fc2 = 420, Fc3 = 540, Fc4 = 600, Fc = 800 };

    [Fact]
    public void Flux_code_of_zonal_fluxes_gives_its_cie_code()
    {
        // The first three numbers are Fc1, Fc2 and Fc3 over Fc4 (300/600 gives 50). The fourth is
        // Fc4 over Fc (600/800 gives 75) and the fifth is Fc per 1000 lm (80).
        var code = Zonal.GetFluxCode(1.0, false);

        Assert.Equal("50 70 90 75 80", code.ToString());
        Assert.Equal(code.ToString(), CieFluxCodes.LuminaireClassificationSystem.GetCieCode(code));
    }

    [Theory]
    [InlineData(800, false, 0.8)]
    [InlineData(800, true, 1.0)] // absolute photometries fix Fc at 1
    [InlineData(1200, false, 1.0)] // more than the reference flux is capped at 1
    public void Flux_code_normalises_fc_by_the_reference_flux(double fc, bool isAbsolute, double expectedFc)
    {
        var code = new FluxCode(Zonal with { Fc = fc }, 2.0, isAbsolute);

        Assert.Equal(expectedFc, code.Fc, 9);
        Assert.Equal(0.5, code.Fc1, 9);
    }

    [Fact]
    public void All_zero_fluxes_give_a_zero_code()
    {
        Assert.Equal("0 0 0 0 0", new FluxCode(0, 0, 0, 0, 0, 1.0, false).ToString());
    }

    [Fact]
    public void Zonal_lumens_come_back_from_a_flux_code()
    {
        // Lumens come back in reverse: Fc = 0.9 x 1000 x 0.8 = 720, Fc4 = 0.5 x 720 = 360, Fc1 =
        // 0.4 x 360 = 144.
        var fluxes = CieFluxes.GetFromFluxCode(new FluxCode(0.4, 0, 0, 0.5, 0.9), 1000, 0.8);

        Assert.Equal(720, fluxes.Fc, 9);
        Assert.Equal(360, fluxes.Fc4, 9);
        Assert.Equal(144, fluxes.Fc1, 9);
    }

    [Theory]
    [InlineData(0.19, 0.37, 0.52, "D")]
    [InlineData(0.29, 0.45, 0.51, "SIF")]
    [InlineData(0.5, 0.7, 0.9, "")]
    public void Light_type_is_keyed_by_the_first_decimals(double fc1, double fc2, double fc3, string expected)
    {
        Assert.Equal(expected, CieFluxCodes.LightType.GetLightType(new FluxCode(fc1, fc2, fc3, 0.8, 0.6)));
    }

    [Theory]
    [InlineData(1.0, 0.9)] // between the first two rows
    [InlineData(3.0, 0.75)] // between the last two rows
    [InlineData(6.0, 0.55)] // past the last row: the first-to-last line is extended
    [InlineData(20.0, 0.0)] // clamped at zero
    public void Lmf_is_interpolated_over_the_table(double interval, double expected)
    {
        // The line from the first to the last row falls 0.3 over 4, so 6 gives 1.0 - 0.45 = 0.55
        // and 20 gives -0.5, clamped to 0.
        var table = new List<LmfTableRow> { new(0, [1.0]), new(2, [0.8]), new(4, [0.7]) };

        Assert.Equal(expected, table.GetLmf(interval, 0), 9);
    }

    [Fact]
    public void Lmf_of_a_single_row_is_its_value_and_a_negative_interval_is_rejected()
    {
        // The second GetLmf argument picks the column, so index 1 gives 0.5 whatever the interval.
        var table = new List<LmfTableRow> { new(3, [0.6, 0.5]) };

        Assert.Equal(0.5, table.GetLmf(10.0, 1));
        Assert.Throws<ArgumentOutOfRangeException>(() => table.GetLmf(-1.0, 0));
    }
}
