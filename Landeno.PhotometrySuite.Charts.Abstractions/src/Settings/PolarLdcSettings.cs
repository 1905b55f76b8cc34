/*
 * Settings for the polar plot: a cross line that is off by default and drawn 1 wide in black when
 * shown, and a gamma step size of 15. The copy constructor hands the source to the LdcSettings
 * copy constructor and then copies these four values.
 */
using Landeno.PhotometrySuite.Core.Models;

namespace Landeno.PhotometrySuite.Charts.Abstractions.Settings
{
    /// <summary>
    /// Settings class for polar plot.
    /// </summary>
    public sealed class PolarLdcSettings : LdcSettings
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PolarLdcSettings"/> class to default.
        /// </summary>
        public PolarLdcSettings()
        {
            ShowCrossLine = false;
            CrossLineWidth = 1;
            CrossLineColor = LandenoColors.Black;
            GammaStepSize = 15;
        }

        public PolarLdcSettings(PolarLdcSettings settings) : base(settings)
        {
            ShowCrossLine = settings.ShowCrossLine;
            CrossLineWidth = settings.CrossLineWidth;
            CrossLineColor = settings.CrossLineColor;
            GammaStepSize = settings.GammaStepSize;
        }

        public bool ShowCrossLine { get; set; }
        public double CrossLineWidth { get; set; }
        public LandenoColor CrossLineColor { get; set; }

        public double GammaStepSize { get; set; }
    }
}
