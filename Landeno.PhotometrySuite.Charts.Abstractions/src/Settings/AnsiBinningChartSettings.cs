/*
 * Holds the presentation options for a line plot used for ANSI binning. The constructor hands
 * fixed axis values to the base class and then switches on area fills, coordinate highlighting and
 * midpoints. It also sets separate stroke colours and legend texts for the 4-step and 7-step
 * outlines.
 */
using Landeno.PhotometrySuite.Core.Models;

namespace Landeno.PhotometrySuite.Charts.Abstractions.Settings;

public sealed class AnsiBinningChartSettings : LinePlotSettings
{
    /// <summary>
    /// The base constructor receives one group of six values per axis, and each group starts with
    /// the matching Defaults axis setting.
    /// </summary>
    public AnsiBinningChartSettings() : base(
        Defaults.HorizontalAxisForViewSettings,
        0.26d,
        0.54d,
        14,
        2,
        2,
        Defaults.VerticalAxisForViewSettings,
        0.28d,
        0.46d,
        9,
        2,
        2)
    {
        FillColourSpaces = true;
        HighlightCoords = true;
        ShowMidPoints = true;
        Step4LegendText = Defaults.FourStepSdcm;
        Step7LegendText = Defaults.SevenStepSdcm;
        // By default the 4-step outline is blue and the 7-step outline is black, which keeps the
        // two apart unless a caller changes either colour.
        Step4StrokeColour = LandenoColors.Blue;
        Step7StrokeColour = LandenoColors.Black;
    }

    public LandenoColor Step7StrokeColour { get; set; }

    public LandenoColor Step4StrokeColour { get; set; }

    public string Step7LegendText { get; set; }

    public string Step4LegendText { get; set; }

    public bool HighlightCoords { get; set; }

    public bool ShowMidPoints { get; set; }

    public bool FillColourSpaces { get; set; }
}
