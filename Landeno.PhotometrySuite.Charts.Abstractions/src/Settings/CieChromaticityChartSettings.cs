/*
 * Holds the presentation options for a CIE chromaticity line plot, including curve filling,
 * highlights, and the pen used for the black-body line.
 */
using Landeno.PhotometrySuite.Core.Models;

namespace Landeno.PhotometrySuite.Charts.Abstractions.Settings;

public sealed class CieChromaticityChartSettings : LinePlotSettings
{
    /// <summary>
    /// The base class receives one group of six values per axis, each led by the Defaults axis
    /// setting. The body then turns on filling, the black-body line and highlights, and gives that
    /// line a black pen 2 units wide.
    /// </summary>
    public CieChromaticityChartSettings() : base(
        Defaults.HorizontalAxisForViewSettings,
        0d,
        0.8d,
        8,
        1,
        5,
        Defaults.VerticalAxisForViewSettings,
        0d,
        0.9d,
        9,
        1,
        5)
    {
        FillCurve = true;
        DrawBlackBody = true;
        DrawHighlights = true;
        BlackBodyPenWidth = 2d;
        BlackBodyPenColor = LandenoColors.Black;
    }

    public bool FillCurve { get; set; }

    public bool DrawBlackBody { get; set; }

    public bool DrawHighlights { get; set; }

    public double BlackBodyPenWidth { get; set; }

    public LandenoColor BlackBodyPenColor { get; set; }

}
