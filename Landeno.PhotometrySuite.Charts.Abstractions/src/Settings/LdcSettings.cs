/*
 * Base settings shared by light distribution curve charts. The protected default constructor
 * chooses what is shown, sets type C and adds two planes; the protected copy constructor takes
 * another instance's values over property by property, for derived classes to chain to.
 */
using Landeno.PhotometrySuite.Core.Enums;
using Landeno.PhotometrySuite.Charts.Abstractions.Models;
using Landeno.PhotometrySuite.Core.Interfaces;
using Landeno.PhotometrySuite.Core.Models;
using System.Collections.Generic;

namespace Landeno.PhotometrySuite.Charts.Abstractions.Settings
{
    public abstract class LdcSettings : Settings
    {
        protected LdcSettings()
        {
            ShowValueUnit = true;
            ShowEfficiency = true;
            ShowEfficacy = false;
            ShowPlanesLegend = true;
            ShowAngles = true;
            ShowIntensities = true;
            ShowIntensitiesInBold = false;
            // ShowPlaneIMax and OtherIMaxForScale are not set here and keep their type defaults,
            // false and zero.
            OtherFlux = 0;
            UserDefinedHeader = string.Empty;
            UseArticleNumberInHeader = false;
            FontSizeProductDescriptionInPt = FontSizeNormalInPt;
            LdcType = LdcType.TypeC;

            // The default planes at 0 and 90 differ only in red versus blue and share this yellow
            // with alpha 32 and the base CoordSysWidth.
            LandenoColor color = LandenoColors.Yellow.WithAlpha(32);
            this.PlaneConfiguration = new List<PathSettings>
            {
                new PathSettings(0, CoordSysWidth, LandenoColors.Red, color),
                new PathSettings(90, CoordSysWidth, LandenoColors.Blue, color),
            };

            DoCreateEmptyChartWhenLuminaireFluxIsZero = false; 
        }
        /// <summary>
        /// Runs the base copy first, then copies every property of this class, including the two
        /// that the default constructor leaves unset.
        /// </summary>
        protected LdcSettings(LdcSettings settings) : base(settings)
        {
            this.ShowValueUnit = settings.ShowValueUnit;
            this.ShowEfficiency = settings.ShowEfficiency;
            this.ShowEfficacy = settings.ShowEfficacy;
            this.ShowPlanesLegend = settings.ShowPlanesLegend;
            this.ShowAngles = settings.ShowAngles;
            this.ShowIntensities = settings.ShowIntensities;
            this.ShowIntensitiesInBold = settings.ShowIntensitiesInBold;
            this.OtherFlux = settings.OtherFlux;
            this.UserDefinedHeader = settings.UserDefinedHeader;
            this.FontSizeProductDescriptionInPt = settings.FontSizeProductDescriptionInPt;
            this.UseArticleNumberInHeader = settings.UseArticleNumberInHeader;
            this.LdcType = settings.LdcType;
            this.ShowPlaneIMax = settings.ShowPlaneIMax;
            this.OtherIMaxForScale = settings.OtherIMaxForScale;

            // A new list, so adding or removing planes on the copy leaves the source list alone;
            // the PathSettings items are added as they are.
            this.PlaneConfiguration = new();
            foreach (PathSettings planeConfiguration in settings.PlaneConfiguration)
            {
                this.PlaneConfiguration.Add(planeConfiguration);
            }

            this.DoCreateEmptyChartWhenLuminaireFluxIsZero = settings.DoCreateEmptyChartWhenLuminaireFluxIsZero;
        }
       
        public double OtherFlux { get; set; }
        public LdcType LdcType { get; set; }
        public bool ShowPlaneIMax { get; set; }
        public bool ShowValueUnit { get; set; }
        public bool ShowEfficiency { get; set; }
        public bool ShowEfficacy { get; set; }
        public bool ShowPlanesLegend { get; set; }
        public bool ShowAngles { get; set; }
        public bool ShowIntensities { get; set; }
        public bool ShowIntensitiesInBold { get; set; }
        public double OtherIMaxForScale { get; set; }
        public List<PathSettings> PlaneConfiguration { get; set; }
        public bool DoCreateEmptyChartWhenLuminaireFluxIsZero { get; set; }
        public string UserDefinedHeader { get; set; }
        public bool UseArticleNumberInHeader { get; set; }
        public double FontSizeProductDescriptionInPt { get; set; }
    }
}
