/*
 * Line plot preset with a fidelity abscissa from 50 to 100 and a gamut axis from 60 to 140,
 * drawing samples as red circles.
 */
using Landeno.PhotometrySuite.Charts.Abstractions.Enums;
using Landeno.PhotometrySuite.Core.Models;

namespace Landeno.PhotometrySuite.Charts.Abstractions.Settings;

public sealed class RfRgChartSettings
    : LinePlotSettings

{
    public RfRgChartSettings() : base(Defaults.FidelityIndex, 50, 100, 5, 0, 1, Defaults.GamutIndex, 60.0, 140, 8, 0, 1)
    {
        SampleColor = LandenoColors.Red;
        SampleVisualisation = SampleVisualisation.Circle;
    }
}
