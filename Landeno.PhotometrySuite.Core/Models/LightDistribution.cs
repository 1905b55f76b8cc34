using Landeno.PhotometrySuite.Core.Enums;
using Landeno.PhotometrySuite.Core.Interfaces;
using Landeno.PhotometrySuite.Core.MathFunctions;

namespace Landeno.PhotometrySuite.Core.Models;

/// <summary>
/// A light distribution in the C-gamma system and the calculations on it. The constructor takes
/// the C planes a file holds for its symmetry (or all of them) and mirrors them to the full circle.
/// </summary>
public class LightDistribution : ILightDistribution, ILightDistributionCalculator
{
    private const double Eps = 1e-6;

    /// <param name="messageHandler">Receives notes on how the given planes were expanded.</param>
    /// <param name="cAngles">C angles of the planes given, one per block of gAngles.Length values.</param>
    /// <param name="flux">Lamp flux in lm that relative values refer to.</param>
    /// <param name="lorTolerance">Relative tolerance within which a declared light output ratio matches the integrated one.</param>
    public LightDistribution(
        Action<string>? messageHandler,
        double[] cAngles,
        double[] gAngles,
        double[] intensities,
        LdtSymmetry symmetry,
        double flux,
        bool isAbsolute,
        double lorTolerance)
    {
        if (cAngles.Length * gAngles.Length != intensities.Length)
        {
            throw new ArgumentException(
                $"{intensities.Length} intensities do not fill {cAngles.Length} C planes of {gAngles.Length} gamma angles.");
        }

        Symmetry = symmetry;
        Flux = flux;
        IsAbsolute = isAbsolute;
        LorTolerance = lorTolerance;
        GAngles = (double[])gAngles.Clone();

        // Each plane's mirror images; given planes come first so their own data wins.
        var planes = new List<(double C, int Source)>();
        var givenCount = symmetry == LdtSymmetry.C ? Math.Min(1, cAngles.Length) : cAngles.Length;
        for (var i = 0; i < givenCount; i++)
        {
            AddPlane(planes, symmetry == LdtSymmetry.C ? 0 : cAngles[i], i);
        }

        for (var i = 0; i < givenCount; i++)
        {
            foreach (var image in MirrorImages(cAngles[i], symmetry))
            {
                AddPlane(planes, image, i);
            }
        }

        planes.Sort((a, b) => a.C.CompareTo(b.C));
        CAngles = planes.Select(p => p.C).ToArray();
        var ng = gAngles.Length;
        IValues = planes.SelectMany(p => intensities.Skip(p.Source * ng).Take(ng)).ToArray();
        if (CAngles.Length != cAngles.Length)
        {
            messageHandler?.Invoke($"Symmetry {symmetry}: {cAngles.Length} C planes expanded to {CAngles.Length}.");
        }

        CIncrement = GetIncrement(CAngles);
        GIncrement = GetIncrement(GAngles);
    }

    public double[] CAngles { get; }

    public double[] GAngles { get; }

    public double[] IValues { get; }

    public LdtSymmetry Symmetry { get; }

    public double CIncrement { get; }

    public double GIncrement { get; }

    public bool IsAbsolute { get; }

    public double Flux { get; }

    public double ConversionFactor { get; set; } = 1.0;

    internal double LorTolerance { get; }

    internal IntegratedFluxes IntegratedFluxes
    {
        get
        {
            Integrate(out var below, out var above);
            var factor = GetIntensityFactor();
            // Normalised to 1000 lm of lamp flux; an absolute photometry without lamp flux counts
            // its own flux as lamp flux.
            var lampFlux = Flux > 0 ? Flux : below + above;
            var normalize = !IsAbsolute ? 1.0 : lampFlux > 0 ? Std.ReferenceFlux / lampFlux : 0.0;
            return new IntegratedFluxes(below * factor, above * factor, below * normalize, above * normalize);
        }
    }

    public double GetIntensityFactor() => IsAbsolute || Flux <= 0 ? 1.0 : Flux / Std.ReferenceFlux;

    public double GetIntensity(InterpolationType interpolationType, double c, double g, bool useIntensityFactor = false)
    {
        // Gamma beyond 180 (or below 0) lies in the opposite C plane.
        g = Normalize(g);
        if (g > 180)
        {
            g = 360 - g;
            c += 180;
        }

        c = Normalize(c);
        var ng = GAngles.Length;
        if (ng == 0 || CAngles.Length == 0 || g < GAngles[0] - Eps || g > GAngles[ng - 1] + Eps)
        {
            return 0;
        }

        var j = ng == 1 ? 0 : Math.Clamp(LowerIndex(GAngles, g), 0, ng - 2);
        var tg = ng == 1 ? 0 : (g - GAngles[j]) / (GAngles[j + 1] - GAngles[j]);
        int i;
        double tc;
        var nc = CAngles.Length;
        if (nc == 1)
        {
            (i, tc) = (0, 0);
        }
        else if (c < CAngles[0] || c >= CAngles[nc - 1])
        {
            // Between the last plane and the first one, across 360°.
            i = nc - 1;
            var from = CAngles[nc - 1];
            tc = ((c < CAngles[0] ? c + 360 : c) - from) / (CAngles[0] + 360 - from);
        }
        else
        {
            i = LowerIndex(CAngles, c);
            tc = (c - CAngles[i]) / (CAngles[i + 1] - CAngles[i]);
        }

        double value;
        if (interpolationType == InterpolationType.CubicSpline)
        {
            value = Math.Max(0, CatmullRom(
                CubicInG(i - 1, j, tg), CubicInG(i, j, tg), CubicInG(i + 1, j, tg), CubicInG(i + 2, j, tg), tc));
        }
        else
        {
            var below = Lerp(Value(i, j), Value(i, j + 1), tg);
            var above = Lerp(Value(i + 1, j), Value(i + 1, j + 1), tg);
            value = Lerp(below, above, tc);
        }

        return useIntensityFactor ? value * GetIntensityFactor() : value;
    }

    public CgDirection GetCgOfMaxIntensity()
    {
        var max = 0;
        for (var k = 1; k < IValues.Length; k++)
        {
            if (IValues[k] > IValues[max])
            {
                max = k;
            }
        }

        return IValues.Length == 0 ? default : new CgDirection(CAngles[max / GAngles.Length], GAngles[max % GAngles.Length]);
    }

    public bool TryGetBeamAngleForCPlane(double c, out double beamAngle)
    {
        // Samples the plane C / C+180 from gamma -180 (in C+180) to 180 in 0.1° steps, then walks
        // from the plane's maximum to where the intensity falls below half of it.
        const double step = 0.1;
        var profile = Enumerable.Range(0, 3601).Select(k => GetIntensity(InterpolationType.Linear, c, -180 + k * step)).ToArray();
        var top = Array.IndexOf(profile, profile.Max());
        var half = profile[top] / 2;
        beamAngle = 180;
        if (half <= 0)
        {
            return false;
        }

        var right = Crossing(profile, top, 1, half);
        var left = Crossing(profile, top, -1, half);
        if (right is null || left is null)
        {
            return false;
        }

        // Edges further apart than 180° still report 180, the widest beam a plane has.
        beamAngle = Math.Min((right.Value - left.Value) * step, 180);
        return true;
    }

    // Sample index (fractional) where the profile first drops below half, walking from start.
    private static double? Crossing(double[] profile, int start, int direction, double half)
    {
        for (var k = start + direction; k >= 0 && k < profile.Length; k += direction)
        {
            if (profile[k] < half)
            {
                var previous = profile[k - direction];
                return k - direction + direction * (previous - half) / (previous - profile[k]);
            }
        }

        return null;
    }

    // Integrates I·sin(g) over the sphere: linear in gamma between the angles (split at 90°), each
    // C plane weighted with half the span to its neighbours.
    private void Integrate(out double below, out double above)
    {
        below = above = 0;
        var nc = CAngles.Length;
        for (var i = 0; i < nc; i++)
        {
            var weight = nc == 1 ? 2 * Math.PI
                : (((i == nc - 1 ? CAngles[0] + 360 : CAngles[i + 1]) - (i == 0 ? CAngles[nc - 1] - 360 : CAngles[i - 1])) / 2).ToRadian();
            for (var j = 0; j + 1 < GAngles.Length; j++)
            {
                double a = GAngles[j], b = GAngles[j + 1], ia = Value(i, j), ib = Value(i, j + 1);
                if (a < 90 && b > 90)
                {
                    var i90 = Lerp(ia, ib, (90 - a) / (b - a));
                    below += weight * Zone(a, 90, ia, i90);
                    above += weight * Zone(90, b, i90, ib);
                }
                else if (b <= 90)
                {
                    below += weight * Zone(a, b, ia, ib);
                }
                else
                {
                    above += weight * Zone(a, b, ia, ib);
                }
            }
        }
    }

    // ∫ I(g) sin g dg from a to b (degrees) for I linear from ia to ib.
    private static double Zone(double a, double b, double ia, double ib)
    {
        double ra = a.ToRadian(), rb = b.ToRadian(), h = rb - ra;
        return ia * (Math.Cos(ra) - Math.Cos(rb)) + (ib - ia) / h * (Math.Sin(rb) - Math.Sin(ra) - h * Math.Cos(rb));
    }

    // Plane index i wraps around the circle; gamma index j is held at the ends.
    private double Value(int i, int j)
    {
        var nc = CAngles.Length;
        var ng = GAngles.Length;
        return IValues[(((i % nc) + nc) % nc) * ng + Math.Clamp(j, 0, ng - 1)] * ConversionFactor;
    }

    private double CubicInG(int i, int j, double tg) =>
        CatmullRom(Value(i, j - 1), Value(i, j), Value(i, j + 1), Value(i, j + 2), tg);

    private static double CatmullRom(double p0, double p1, double p2, double p3, double t) =>
        0.5 * (2 * p1 + (p2 - p0) * t + (2 * p0 - 5 * p1 + 4 * p2 - p3) * t * t + (3 * p1 - p0 - 3 * p2 + p3) * t * t * t);

    private static double Lerp(double a, double b, double t) => a + (b - a) * t;

    private static double Normalize(double angle)
    {
        var a = angle % 360;
        return a < 0 ? a + 360 : a;
    }

    // Largest index whose angle is not above the value (angles ascending).
    private static int LowerIndex(double[] angles, double value)
    {
        var k = Array.BinarySearch(angles, value);
        return k >= 0 ? k : ~k - 1;
    }

    private static double GetIncrement(double[] angles)
    {
        if (angles.Length < 2)
        {
            return 0;
        }

        var step = angles[1] - angles[0];
        return angles.Zip(angles.Skip(1)).All(p => Math.Abs(p.Second - p.First - step) < Eps) ? step : 0;
    }

    private static IEnumerable<double> MirrorImages(double c, LdtSymmetry symmetry) => symmetry switch
    {
        LdtSymmetry.B => [360 - c],
        LdtSymmetry.C2 => [180 - c],
        LdtSymmetry.C4 => [360 - c, 180 - c, 180 + c],
        _ => [],
    };

    private static void AddPlane(List<(double C, int Source)> planes, double c, int source)
    {
        c = Math.Round(Normalize(c), 9) % 360;
        if (!planes.Any(p => Math.Abs(p.C - c) < Eps))
        {
            planes.Add((c, source));
        }
    }
}
