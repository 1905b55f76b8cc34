/*
 * Line plot preset for spectra: abscissa from 380 to 780 with 20 steps, major axis from 0 to 1
 * with one digit and two sub-steps, and curve filling on by default. The second constructor keeps
 * these limits and replaces only the two label texts and the fill flag.
 */
using Landeno.PhotometrySuite.Charts.Abstractions.Enums;
using Landeno.PhotometrySuite.Core.Models;

namespace Landeno.PhotometrySuite.Charts.Abstractions.Settings;

public sealed class SpectrumChartSettings
    : LinePlotSettings
{
    public SpectrumChartSettings() : base(Defaults.Wavelength, 380, 780, 20, 0, 1, Defaults.RelativeEmission, 0.0, 1.0, 6, 1, 2)
    {
        FillCurve = true;
    }

    public SpectrumChartSettings(string textForAbcissa, string textForMajorAxis, bool fillCurve) : base(textForAbcissa, 380, 780, 20, 0, 1, textForMajorAxis, 0.0, 1.0, 6, 1, 2)
    {
        FillCurve = fillCurve;
    }

    public bool FillCurve { get; set; }
}
