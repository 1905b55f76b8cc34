/*
 * Holds display settings for a hemispherical transmission chart: 145 transmission values, five
 * colour bands over 0 to 100 in steps of 20, and theta values from 10 to 90 in steps of 10.
 */
using Landeno.PhotometrySuite.Core.Models;
using System;
using System.Collections.Generic;

namespace Landeno.PhotometrySuite.Charts.Abstractions.Settings
{
    public sealed class HemisphericalTransmissionChartSettings : Settings
    {
        public HemisphericalTransmissionChartSettings(double[] transmissionValues, bool drawInterpolated = false)
        {
            // The array reference is kept, not copied, so later changes by the caller reach the
            // chart; null throws ArgumentNullException and any length other than 145 throws
            // ArgumentOutOfRangeException.
            TransmissionValues = transmissionValues ?? throw new ArgumentNullException(nameof(transmissionValues));
            if (transmissionValues.Length != 145) { throw new ArgumentOutOfRangeException("Length"); }

            ShowValueUnit = true;
            ShowColourTable = true;

            DrawInterpolated = drawInterpolated;
            TransmissionValues = transmissionValues;

            TransmissionText = Defaults.Transmission;
            ColorTable = [
                new(LandenoColors.RoyalBlue, 0, 20),
                new(LandenoColors.Cyan, 20, 40),
                new(LandenoColors.Lime, 40, 60),
                new(LandenoColors.Yellow, 60, 80),
                new(LandenoColors.Red, 80, 100)];

            ThetaValues = [10, 20, 30, 40, 50, 60, 70, 80, 90];
        }

        // Properties
        public bool ShowValueUnit { get; set; }
        public bool ShowColourTable { get; set; }
        public bool DrawInterpolated { get; }
        public string TransmissionText { get; set; }
        public double[] ThetaValues { get; }
        public double[] TransmissionValues { get; }
        /// <summary>
        /// Each tuple holds a colour and the lower and upper value of its band.
        /// </summary>
        public List<Tuple<LandenoColor, double, double>> ColorTable { get; }
    }
}
