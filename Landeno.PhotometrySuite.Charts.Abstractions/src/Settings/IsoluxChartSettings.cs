/*
 * Carries the layout and input values for an isolux chart. The parameterless constructor sets
 * zero, undefined or empty values and fixed scale margins; the constructor taking photometry data
 * runs those first through this() and then lets the default calculator fill in values derived from
 * the data.
 */
using Landeno.PhotometrySuite.Charts.Abstractions.Enums;
using Landeno.PhotometrySuite.Charts.Abstractions.Models;
using Landeno.PhotometrySuite.Core.Interfaces;
using System.Collections.Generic;

namespace Landeno.PhotometrySuite.Charts.Abstractions.Settings
{
    public sealed class IsoluxChartSettings : Settings
    {
        public IsoluxChartSettings()
        {
            TextForAbcissa = Defaults.HorizontalAxisForIsoluxChart;
            TextForMajorAxis = Defaults.VerticalAxisForIsoluxChart;
            XLength = 0;
            YLength = 0;
            XCount = 0;
            YCount = 0;
            LightCenterHeight = 0;
            LumPosition = LumPosition.Undefined;
            BodyShape = BodyShape.Undefined;
            XLengthBody = 0;
            YLengthBody = 0;
            IlluminanceThresholdValues = new List<double>();
            PlaneConfiguration = new List<PathSettings>();
            // The two scale margins are the only non-zero defaults; everything else starts at
            // zero, Undefined, false or empty.
            LeftScaleWidth = 50;
            TopScaleHeight = 20;
            IsPhotometryFileIes = false;
            ShouldBeRotated = false;
            DefaultValuesAleradyCalculated = false;
        }

        /// <summary>
        /// The flag is set only after the calculator returns, so it is true only for instances
        /// built here.
        /// </summary>
        public IsoluxChartSettings(IPhotometryData data) :this()
        {
            Landeno.PhotometrySuite.Charts.Abstractions.IsolucChartsSettingsDefaultCalculator.IsoluxChartsSettingsDefaultCalculator.CalculateDefaultSettingsValues(data, this);
            DefaultValuesAleradyCalculated = true;
        }  

        public string TextForAbcissa { get; set; }
        public string TextForMajorAxis { get; set; }
        public double XLength { get; set; }
        public double YLength { get; set; }
        public int XCount { get; set; }
        public double LightCenterHeight { get; set; }
        public int YCount { get; set; }
        public LumPosition LumPosition { get; set; }
        public BodyShape BodyShape { get; set; }
        public double XLengthBody { get; set; }
        public double YLengthBody { get; set; }
        public List<double> IlluminanceThresholdValues { get; set; }
        public List<PathSettings> PlaneConfiguration { get; set; }
        public int LeftScaleWidth { get; set; }
        public int TopScaleHeight { get; set; }

        public bool IsPhotometryFileIes { get; set; }
        public bool ShouldBeRotated { get; set; }
        /// <summary>
        /// Getter-only, so only a constructor can change it; the parameterless one leaves it false.
        /// </summary>
        public bool DefaultValuesAleradyCalculated { get; }        
    }
}
