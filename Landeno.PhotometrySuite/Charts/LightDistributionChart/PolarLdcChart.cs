using System.Globalization;
using Landeno.PhotometrySuite.Charts.Abstractions.Enums;
using Landeno.PhotometrySuite.Charts.Abstractions.GfxBase;
using Landeno.PhotometrySuite.Charts.Abstractions.Interfaces;
using Landeno.PhotometrySuite.Charts.Abstractions.Models;
using Landeno.PhotometrySuite.Charts.Abstractions.Settings;
using Landeno.PhotometrySuite.Core.Enums;
using Landeno.PhotometrySuite.Core.Interfaces;
using Landeno.PhotometrySuite.Core.MathFunctions;
using Landeno.PhotometrySuite.Core.Models;

namespace Landeno.PhotometrySuite.Charts.LightDistributionChart;

/// <summary>
/// Polar light-distribution diagram: gamma 0 points down, each configured C plane is drawn on the
/// right and its opposite plane (C+180) on the left. Canvas units are pixels of the settings'
/// Dimensions; intensities are in cd/klm, or in cd when OtherFlux (lm) is set.
/// </summary>
public class PolarLdcChart(IPhotometryData photometryData, PolarLdcSettings settings) : IPolarLdcChart
{
    public IViewport? Canvas { get; set; }

    /// <summary>True when the photometry has a light-emitting object that emits light.</summary>
    public bool IsAvailable() =>
        photometryData.ReadModel.Leos.Count > 0 && photometryData.Calculations.IntegratedFluxes.Sum > 0;

    public void ValidateAndThrow()
    {
        if (settings.Dimensions.Width <= 0 || settings.Dimensions.Height <= 0)
            throw new ArgumentException($"The chart needs a positive size, not {settings.Dimensions}.");
        if (settings.GammaStepSize <= 0 || settings.GammaStepSize > 180)
            throw new ArgumentException($"GammaStepSize {settings.GammaStepSize} is not within (0, 180].");
        if (settings.PlaneConfiguration is not { Count: > 0 })
            throw new ArgumentException("The chart needs at least one C plane to draw.");
    }

    /// <summary>
    /// Fills Canvas with the diagram. False, with Canvas left unset, when the photometry emits no
    /// light and DoCreateEmptyChartWhenLuminaireFluxIsZero is off; with it on, the axes come alone.
    /// </summary>
    public bool Create()
    {
        ValidateAndThrow();
        var available = IsAvailable();
        if (!available && !settings.DoCreateEmptyChartWhenLuminaireFluxIsZero)
            return false;

        double width = settings.Dimensions.Width, height = settings.Dimensions.Height;
        var canvas = new Viewport(0, 0, width, height, width, height, settings.Unit);
        double normal = canvas.PtToPx(settings.FontSizeNormalInPt), small = canvas.PtToPx(settings.FontSizeSmallInPt);
        var legend = settings.ShowLegend && settings.ShowPlanesLegend;
        var top = settings.ShowValueUnit || settings.ShowEfficacy ? 1.6 * normal : 0;
        var bottom = legend ? 1.6 * normal : 0;
        var labelMargin = settings.ShowAngles ? 2.2 * small : 0;
        var pad = 4 + settings.FrameWidth;
        var cx = width / 2;
        var cy = pad + top + (height - 2 * pad - top - bottom) / 2;
        var radius = Math.Max(1, Math.Min(width - 2 * pad, height - 2 * pad - top - bottom) / 2 - labelMargin);

        var curves = available
            ? settings.PlaneConfiguration.Select(p => (Plane: p, Values: Curve(p.Angle).ToArray())).ToList()
            : [];
        var (step, rings) = Scale(curves.SelectMany(c => c.Values).DefaultIfEmpty(0).Max());
        var scaleMax = step * rings;
        Point2D At(double gamma, double r) => new((float)(cx + r * Math.Sin(gamma * Math.PI / 180)), (float)(cy + r * Math.Cos(gamma * Math.PI / 180)));

        var layers = new Dictionary<LayerType, List<IDrawable>>();
        List<IDrawable> Layer(LayerType type) => layers.TryGetValue(type, out var list) ? list : layers[type] = [];

        // Coordinate system: intensity circles and radial lines every GammaStepSize over the full circle.
        var axisStyle = new StrokeAndFillStyle(settings.CoordSysWidth, settings.CoordSysColor, LandenoColors.Transparent);
        for (var k = 1; k <= rings; k++)
            Layer(LayerType.CoordSys).Add(new Circle(cx, cy, radius * k / rings, axisStyle));
        for (var gamma = 0.0; gamma < 360 - 1e-9; gamma += settings.GammaStepSize)
            Layer(LayerType.CoordSys).Add(new Polyline([At(0, 0), At(gamma, radius)], axisStyle));

        var smallStyle = Font(settings.FontSizeSmallInPt, false);
        if (settings.ShowAngles)
        {
            // Gamma is counted from the nadir on either side, so the left side repeats 0..180.
            for (var gamma = 0.0; gamma < 360 - 1e-9; gamma += settings.GammaStepSize)
            {
                var p = At(gamma, radius + labelMargin / 2);
                var shown = gamma <= 180 ? gamma : 360 - gamma;
                Layer(LayerType.CoordSysLabels).Add(Label($"{shown:0.#}°", p.X, p.Y, 2 * labelMargin, small * 1.2, smallStyle));
            }
        }

        if (settings.ShowIntensities && available)
        {
            var style = Font(settings.FontSizeSmallInPt, settings.ShowIntensitiesInBold);
            for (var k = 1; k <= rings; k++)
            {
                // Along the upward axis, just right of it and inside each circle.
                var text = (step * k).ToString("0.##", CultureInfo.InvariantCulture);
                var boxWidth = small * (text.Length + 1);
                Layer(LayerType.CoordSysLabels).Add(Label(text, cx + boxWidth / 2 + 2, cy - radius * k / rings + small * 0.7, boxWidth, small * 1.2, style));
            }
        }

        foreach (var (plane, values) in curves)
        {
            // Plane C from gamma 0 to 180 on the right, then C+180 from 180 back to 0 on the left.
            var points = values.Select((v, i) => At(i, radius * v / scaleMax)).ToList();
            Layer(LayerType.Data).Add(new Polyline(points, Style(plane), true));
        }

        var normalStyle = Font(settings.FontSizeNormalInPt, false);
        if (settings.ShowValueUnit)
            Layer(LayerType.Legend).Add(Label(settings.OtherFlux > 0 ? "cd" : "cd/klm", pad + 3 * normal, pad + top / 2, 6 * normal, normal * 1.2, normalStyle));
        var load = photometryData.ReadModel.Equipments.Sum(e => e.ConnectedLoad);
        if (settings.ShowEfficacy && available && load > 0)
        {
            var efficacy = photometryData.Calculations.IntegratedFluxes.Sum / load;
            Layer(LayerType.Legend).Add(Label($"{efficacy.ToString("0.#", CultureInfo.InvariantCulture)} lm/W", width - pad - 4 * normal, pad + top / 2, 8 * normal, normal * 1.2, normalStyle));
        }

        if (legend)
        {
            // One entry per plane side by side: a stroke in the plane's style and its name.
            var entry = (width - 2 * pad) / settings.PlaneConfiguration.Count;
            var y = height - pad - bottom / 2;
            var legendStyle = new TextStyle(normalStyle) { TextAlignment = TextAlignment.Left };
            for (var k = 0; k < settings.PlaneConfiguration.Count; k++)
            {
                var plane = settings.PlaneConfiguration[k];
                var x = pad + k * entry;
                Layer(LayerType.Legend).Add(new Polyline([new((float)(x + 0.1 * entry), (float)y), new((float)(x + 0.3 * entry), (float)y)], Style(plane)));
                var name = $"C{Normalize(plane.Angle):0.#} - C{Normalize(plane.Angle + 180):0.#}";
                Layer(LayerType.Legend).Add(Label(name, x + 0.65 * entry, y, 0.6 * entry, normal * 1.2, legendStyle));
            }
        }

        if (settings.DrawFrame)
        {
            // The fill goes under everything; the outline is drawn in the frame's layer.
            var (l, t, r, b) = ((float)(settings.FrameWidth / 2), (float)(settings.FrameWidth / 2), (float)(width - settings.FrameWidth / 2), (float)(height - settings.FrameWidth / 2));
            List<Point2D> corners = [new(l, t), new(r, t), new(r, b), new(l, b)];
            canvas.Childrens.Add(new Polyline(corners, new StrokeAndFillStyle(0, LandenoColors.Transparent, settings.FrameFillColor), true));
            Layer(LayerType.Frame).Add(new Polyline(corners, new StrokeAndFillStyle(settings.FrameWidth, settings.FrameColor, LandenoColors.Transparent), true));
        }

        foreach (var type in settings.Layerorder.Concat(layers.Keys).Distinct())
        {
            foreach (var drawable in layers.GetValueOrDefault(type) ?? [])
                canvas.Childrens.Add(drawable);
        }

        Canvas = canvas;
        return true;
    }

    /// <summary>The plane c from gamma 0 to 180, then c+180 from 179 to 0, every degree, in the chart's unit.</summary>
    private IEnumerable<double> Curve(double c)
    {
        var calculations = photometryData.Calculations;
        var fluxes = calculations.IntegratedFluxes;
        // Stored values are cd/klm when relative; absolute ones (cd) refer to the luminaire's own flux.
        var toPerKlm = photometryData.ReadModel.Leos[0].IsAbsolutePhotometry ? Std.ReferenceFlux / fluxes.Sum : 1.0;
        var factor = toPerKlm * (settings.OtherFlux > 0 ? settings.OtherFlux / Std.ReferenceFlux : 1.0);
        for (var i = 0; i <= 360; i++)
            yield return factor * calculations.GetIntensity(InterpolationType.Linear, i <= 180 ? c : c + 180, i <= 180 ? i : 360 - i);
    }

    /// <summary>A round step (1, 2, 2.5 or 5 times a power of ten) and about four circles reaching the maximum.</summary>
    private static (double Step, int Rings) Scale(double max)
    {
        if (max <= 0)
            return (1, 4);
        var raw = max / 4;
        var magnitude = Math.Pow(10, Math.Floor(Math.Log10(raw)));
        var norm = raw / magnitude;
        var step = (norm <= 1 ? 1 : norm <= 2 ? 2 : norm <= 2.5 ? 2.5 : norm <= 5 ? 5 : 10) * magnitude;
        return (step, (int)Math.Ceiling(max / step - 1e-9));
    }

    private static StrokeAndFillStyle Style(PathSettings plane)
    {
        var style = new StrokeAndFillStyle(plane.Width, plane.PathColor, plane.FillColor);
        if (plane.LineType == LineType.Dashed)
            style.DashArray = plane.DashStyle.Solid > 0 ? new DashArray(plane.DashStyle.Solid, plane.DashStyle.Gap) : new DashArray();
        return style;
    }

    private TextStyle Font(double sizeInPt, bool bold) => new()
    {
        FontSize = sizeInPt,
        FontName = settings.FontName,
        FontColor = settings.FontColor,
        FontWeight = bold ? FontWeight.Bold : FontWeight.Regular,
        TextAlignment = TextAlignment.Center,
    };

    /// <summary>A text box centred on (x, y).</summary>
    private static Text Label(string content, double x, double y, double width, double height, TextStyle style) =>
        new(content, x - width / 2, y - height / 2, width, height, style);

    private static double Normalize(double angle) => ((angle % 360) + 360) % 360;
}
