using Landeno.PhotometrySuite.Analytics.LiTG;
using Landeno.PhotometrySuite.Core.Enums;
using Landeno.PhotometrySuite.Core.Models;

namespace Program.Tests;

public class LiTGTests
{
    [Theory]
    [InlineData("rotational.ldt")]
    [InlineData("symmetric.ldt")]
    [InlineData("quadrant.ies")]
    public void Direct_ratios_lie_in_0_to_1_and_rise_with_the_room_index(string file)
    {
        var data = PolarChartTests.Parse(file);
        var litg = new LiTGMethod();
        var fluxes = data.Calculations.IntegratedFluxes;
        var downward = data.ReadModel.Leos[0].IsAbsolutePhotometry ? fluxes.Below : fluxes.NormalizedBelow;

        var ratios = litg.GetDirectLuminousFluxes(data).ValuesForWorkplane.Select(v => v / downward).ToArray();

        Assert.Equal(10, ratios.Length);
        Assert.All(ratios, r => Assert.InRange(r, 0.05, 1));
        Assert.True(ratios.Zip(ratios.Skip(1)).All(p => p.Second > p.First), string.Join(" ", ratios));
    }

    [Fact]
    public void Zonal_fluxes_of_a_uniform_lower_hemisphere()
    {
        // rotational.ldt: 100 cd/klm from gamma 0 to 90; zone z holds 2π · 100 · (cos 10z° − cos 10(z+1)°).
        var zones = new LiTGMethod().GetZonalFluxes(PolarChartTests.Parse("rotational.ldt"));

        Assert.Equal(18, zones.Length);
        for (var z = 0; z < 18; z++)
            Assert.Equal(z < 9 ? 200 * Math.PI * (Math.Cos(z * Math.PI / 18) - Math.Cos((z + 1) * Math.PI / 18)) : 0, zones[z], 2);
    }

    [Fact]
    public void Narrow_beam_reaches_the_workplane_almost_whole_and_the_ceiling_gets_the_upward_flux()
    {
        // 1000 cd/klm within 1° of the nadir and 10 cd/klm straight up: a side of 1.2 h (k 0.6) already
        // catches over 95 % of the beam, as luminaires at the wall lose at most tan 1° / 1.2 of it.
        var light = new LightDistribution(null, [0], [0, 1, 2, 178, 179, 180], [1000, 1000, 0, 0, 10, 10], LdtSymmetry.C, 1000, false, 0.05);
        var data = new PhotometryData(new LightEmittingObject(light, 0, 0, 0, 0, 0, 0), LorReturnMode.ReturnAny);
        var fluxes = data.Calculations.IntegratedFluxes;

        var direct = new LiTGMethod().GetDirectLuminousFluxes(data);

        Assert.All(direct.ValuesForWorkplane, v => Assert.InRange(v / fluxes.NormalizedBelow, 0.97, 1));
        Assert.All(direct.ValuesForCeiling, v => Assert.Equal(fluxes.NormalizedAbove, v, 2));
    }
}
