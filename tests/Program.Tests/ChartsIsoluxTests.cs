using Landeno.PhotometrySuite.Charts.Abstractions.Enums;
using Landeno.PhotometrySuite.Charts.Abstractions.IsolucChartsSettingsDefaultCalculator;
using Landeno.PhotometrySuite.Charts.Abstractions.Settings;
using Landeno.PhotometrySuite.Core.Enums;
using Landeno.PhotometrySuite.Core.Interfaces;
using Landeno.PhotometrySuite.Core.Models;
using Landeno.PhotometrySuite.Import.Enums;
using Landeno.PhotometrySuite.Import.Parser;

namespace Program.Tests;

public class ChartsIsoluxTests
{
    private static IPhotometryData Parse(string name) => new PhotometryParser(LorReturnMode.Fallback)
        .Parse(Path.Combine(AppContext.BaseDirectory, "data", "photometry", name), Validate.None, false, 0.05);

    [Fact]
    public void Isolux_defaults_of_a_panel_match_a_hand_calculation()
    {
        var s = new IsoluxChartSettings(Parse("symmetric.ldt"));

        // LEO 560 x 260 mm: diagonal 0.617 m x 10 = 6.2 m. Beam 120° (half of 200 cd/klm at γ 60°):
        // 6.2·tan 60° = 10.7, rounded to 11 m; 111 points a side.
        Assert.True(s.DefaultValuesAleradyCalculated);
        Assert.Equal((BodyShape.Rectangle, LumPosition.Center, 6.2), (s.BodyShape, s.LumPosition, s.LightCenterHeight));
        Assert.Equal((11.0, 11.0, 111, 111), (s.XLength, s.YLength, s.XCount, s.YCount));
        Assert.Equal((0.06, 0.03), (s.XLengthBody, s.YLengthBody));

        // First threshold by hand: row 56 (y 5.6 m), the brighter of x 2.7 and x 8.1 is x 8.1. The
        // luminaire hangs at (5.5, 5.5, 6.2), so d² = 2.6² + 0.1² + 6.2², γ = 22.76° and C = 2.84°
        // (2.20° of the offset plus the 0.64° that the LEO axis (-90, 1, 0) turns C0). From the file:
        // C0 190/170 and C90 180/150 cd/klm at γ 15/30°, 2000 lm.
        double d2 = 2.6 * 2.6 + 0.1 * 0.1 + 6.2 * 6.2;
        double cos = 6.2 / Math.Sqrt(d2);
        double t = (Math.Acos(cos) * 180 / Math.PI - 15) / 15;
        double i0 = 190 - 20 * t, i90 = 180 - 30 * t;
        double intensity = (i0 + (i90 - i0) * 2.84 / 90) * 2000 / 1000;
        Assert.Equal(7.3, Math.Round(intensity * cos / d2, 1));
        Assert.Equal([7.3, 9.5, 5.2], s.IlluminanceThresholdValues);
        Assert.Equal([LandenoColors.Black, LandenoColors.Blue, LandenoColors.Red], s.PlaneConfiguration.Select(p => p.PathColor));
        Assert.Equal(s.IlluminanceThresholdValues, s.PlaneConfiguration.Select(p => p.Angle));
    }

    [Theory]
    [InlineData("rotational.ldt", BodyShape.Circle, 0.8, 1.0, 41)] // no beam edge: 45°; the field is at least the luminaire, the grid 41
    [InlineData("quadrant.ies", BodyShape.Rectangle, 4.5, 23.0, 231)] // beam 157.5°: 4.5·tan 78.75° = 22.6
    public void Isolux_field_follows_the_leo_size_and_beam(string file, BodyShape shape, double height, double length, int count)
    {
        var s = new IsoluxChartSettings(Parse(file));

        Assert.Equal((shape, height, length, count), (s.BodyShape, s.LightCenterHeight, s.XLength, s.XCount));
        Assert.Equal(3, s.IlluminanceThresholdValues.Distinct().Count(v => v > 0));
    }

    [Fact]
    public void Isolux_defaults_keep_what_the_user_set()
    {
        var s = new IsoluxChartSettings { LightCenterHeight = 3, BodyShape = BodyShape.Circle, IlluminanceThresholdValues = [1.0] };

        IsoluxChartsSettingsDefaultCalculator.CalculateDefaultSettingsValues(Parse("symmetric.ldt"), s);

        // 3·tan 60° = 5.2 is below the luminaire length (600 / 100 = 6), so the field is 6 m: 61 points.
        Assert.Equal((BodyShape.Circle, 3.0, 6.0, 61), (s.BodyShape, s.LightCenterHeight, s.XLength, s.XCount));
        Assert.Equal((0.06, 0.0), (s.XLengthBody, s.YLengthBody));
        Assert.Equal([1.0], s.IlluminanceThresholdValues);
        Assert.Empty(s.PlaneConfiguration);
    }
}
