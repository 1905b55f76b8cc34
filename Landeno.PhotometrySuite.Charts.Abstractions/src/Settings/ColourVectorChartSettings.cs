/*
 * Holds the presentation options for a colour vector line plot that compares a test spectrum with
 * a reference spectrum. The settings cover the stroke colour, stroke width and legend text of each
 * spectrum, plus the vector style.
 */
using Landeno.PhotometrySuite.Charts.Abstractions.Enums;
using Landeno.PhotometrySuite.Core.Models;

namespace Landeno.PhotometrySuite.Charts.Abstractions.Settings;

public sealed class ColourVectorChartSettings : LinePlotSettings
{
    /// <summary>
    /// The two axis groups are symmetric: each takes its own Defaults colour-vector axis setting
    /// followed by -40 and 40.
    /// </summary>
    public ColourVectorChartSettings() : base(
        Defaults.HorizontalAxisForColourVectorChart,
        -40.0d,
        40.0d,
        8,
        0,
        1,
        Defaults.VerticalAxisForColourVectorChart,
        -40.0d,
        40.0d,
        8,
        0,
        1)
    {
        TestColour = LandenoColors.Red;
        ReferenceColour = LandenoColors.Black;
        // The value is taken from the inherited FrameWidth at construction time. A FrameWidth of 1
        // gives 1.2, and later changes to FrameWidth do not update it.
        StrokeWidthTest = FrameWidth * 1.2;
        // The reference stroke starts with the same value as the test stroke, but the two
        // properties can be changed on their own afterwards.
        StrokeWidthReference = StrokeWidthTest;
        ColourVectorStyle = ColourVectorStyle.NormalizedGamut;
        TextForTestSpectrum = Defaults.TestSpectrum;
        TextForRefernceSpectrum = Defaults.ReferenceSpectrum;
    }

    public LandenoColor TestColour { get; set; }
    public double StrokeWidthTest { get; set; }

    public LandenoColor ReferenceColour { get; set; }
    public double StrokeWidthReference { get; set; }

    public ColourVectorStyle ColourVectorStyle { get; set; }

    public string TextForTestSpectrum { get; set; }

    public string TextForRefernceSpectrum { get; set; }
}
