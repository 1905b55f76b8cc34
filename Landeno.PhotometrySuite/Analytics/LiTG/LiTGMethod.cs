using Landeno.PhotometrySuite.Analytics.Abstractions;
using Landeno.PhotometrySuite.Core.Enums;
using Landeno.PhotometrySuite.Core.Interfaces;

namespace Landeno.PhotometrySuite.Analytics.LiTG;

/// <summary>
/// Zonal fluxes and the direct fluxes of the LiTG utilisation method, integrated from a
/// photometry's distribution. Fluxes are in the unit of the stored values: lm of the luminaire for
/// absolute photometry, lm per 1000 lm of lamp flux for relative (as IntegratedFluxes' Below and
/// NormalizedBelow).
/// </summary>
public class LiTGMethod : ILiTGMethod
{
    /// <summary>The room indices k = a·b / (h·(a+b)) an LDT file gives direct ratios for.</summary>
    private static readonly double[] RoomIndices = [0.6, 0.8, 1.0, 1.25, 1.5, 2.0, 2.5, 3.0, 4.0, 5.0];

    private const int CStep = 5;

    /// <summary>Fluxes of the 18 zones of 10° gamma, from 0-10° (downward) to 170-180°.</summary>
    public double[] GetZonalFluxes(IPhotometryData data)
    {
        var grid = FluxGrid(data);
        return Enumerable.Range(0, 18).Select(z => Enumerable.Range(10 * z, 10).Sum(g => grid[g].Sum())).ToArray();
    }

    /// <summary>
    /// For each of the ten room indices: the flux reaching the workplane straight from luminaires
    /// spread evenly over the ceiling of a square room (side 2·k times the height above the
    /// workplane), and the flux reaching the ceiling, all upward flux of luminaires in its plane.
    /// Divided by the downward flux they give the LDT direct ratios, which rise with k.
    /// </summary>
    public DirectLuminousFluxes GetDirectLuminousFluxes(IPhotometryData data)
    {
        var grid = FluxGrid(data);
        var upward = grid.Skip(90).Sum(plane => plane.Sum());
        var workplane = RoomIndices.Select(k =>
        {
            var side = 2 * k;
            var direct = 0.0;
            for (var g = 0; g < 90; g++)
            {
                var reach = Math.Tan((g + 0.5) * Math.PI / 180);
                for (var c = 0; c < grid[g].Length; c++)
                    direct += grid[g][c] * HitFraction(side, reach * Math.Cos(c * CStep * Math.PI / 180), reach * Math.Sin(c * CStep * Math.PI / 180));
            }

            return direct;
        }).ToArray();
        return new DirectLuminousFluxes(workplane, RoomIndices.Select(_ => upward).ToArray());
    }

    /// <summary>
    /// Flux in each 1° gamma band (first index) and 5° C sector around C = index·5 (second), by
    /// the midpoint rule over quarter-degree steps of the linearly interpolated distribution; each
    /// hemisphere is then scaled to the distribution's integrated flux, so that a narrow beam's
    /// quadrature error cannot push a direct ratio past 1.
    /// </summary>
    private static double[][] FluxGrid(IPhotometryData data)
    {
        var calculations = data.Calculations;
        const double dg = 0.25 * Math.PI / 180, dc = CStep * Math.PI / 180;
        var grid = Enumerable.Range(0, 180).Select(g => Enumerable.Range(0, 360 / CStep).Select(c =>
            Enumerable.Range(0, 4).Sum(s =>
            {
                var gamma = g + (s + 0.5) / 4;
                return calculations.GetIntensity(InterpolationType.Linear, c * CStep, gamma) * Math.Sin(gamma * Math.PI / 180) * dg * dc;
            })).ToArray()).ToArray();

        // In the stored values' unit: lm when absolute, lm per 1000 lm of lamp flux when relative.
        var fluxes = calculations.IntegratedFluxes;
        var absolute = data.ReadModel.Leos[0].IsAbsolutePhotometry;
        foreach (var (rows, exact) in new[] { (grid[..90], absolute ? fluxes.Below : fluxes.NormalizedBelow), (grid[90..], absolute ? fluxes.Above : fluxes.NormalizedAbove) })
        {
            var sum = rows.Sum(row => row.Sum());
            foreach (var row in rows)
                for (var c = 0; c < row.Length; c++)
                    row[c] = sum > 0 ? row[c] * exact / sum : 0;
        }

        return grid;
    }

    /// <summary>
    /// Share of luminaire positions, spread evenly over a side × side ceiling, whose ray, moved by
    /// (dx, dy) at the workplane, lands inside the room. Per axis a uniform position p lands when
    /// 0 ≤ p + d ≤ side, which holds for the share 1 − |d| / side.
    /// </summary>
    private static double HitFraction(double side, double dx, double dy) =>
        Math.Max(0, 1 - Math.Abs(dx) / side) * Math.Max(0, 1 - Math.Abs(dy) / side);
}
