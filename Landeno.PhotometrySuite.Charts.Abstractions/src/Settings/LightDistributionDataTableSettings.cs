/*
 * Configures the look of a light distribution data table: header, footer and origin texts, the
 * representation shown, and one TextStyle each for even rows, uneven rows, header and footer
 * lines, and column and row headers. The default constructor builds the styles as a chain in which
 * each copies an earlier one and changes only a few fields; the copy constructor takes every
 * public property over by reflection.
 */
using Landeno.PhotometrySuite.Core.Enums;
using Landeno.PhotometrySuite.Core.Models;
using Landeno.PhotometrySuite.Charts.Abstractions.Enums;
using Landeno.PhotometrySuite.Charts.Abstractions.GfxBase;
using System.Reflection;

namespace Landeno.PhotometrySuite.Charts.Abstractions.Settings
{
    public sealed class LightDistributionDataTableSettings : DataTableSettings
    {
        public LightDistributionDataTableSettings()
        {
            this.OtherFlux = 0;
            this.LightDistributionRepresentation = LightDistributionRepresentation.LuminousIntensityTableAbsolute;
            this.DrawFrame = false;

            this.EvenRows = new TextStyle()
            {
                Background = LandenoColors.LightGray,
                FontColor = LandenoColors.Black,
                FontSize = FontSizeHugeInPt,
                FontWeight = FontWeight.Regular,
                FontName = Defaults.FontName,
                TextAlignment = TextAlignment.Center,
                VerticalTextAlignment = VerticalTextAlignment.Center,
                DrawCellFrame = DrawCellFrame.All,
                FrameColor = LandenoColors.Black,
                FrameThickness = 1,
                Digits = Digits.DigitsElse,
            };

            // Each style copies one built before it, so this order matters: uneven rows are even
            // rows with a transparent background, header and footer lines are bold, left-aligned
            // and unframed, column headers add the C prefix, degree suffix and zero digits, and
            // row headers take those with a G prefix, right-aligned.
            this.UnevenRows = new TextStyle(this.EvenRows)
            {
                Background = LandenoColors.Transparent,
            };

            this.HeaderSubHeaderAndFooter = new TextStyle(this.UnevenRows)
            {
                FontWeight = FontWeight.Bold,
                TextAlignment = TextAlignment.Left,
                DrawCellFrame = DrawCellFrame.None,
            };

            this.ColumnHeader = new TextStyle(this.UnevenRows)
            {
                Prefix = "C",
                Suffix = "°",
                FontWeight = FontWeight.Bold,
                Digits = Digits.Zero,
            };

            this.RowHeader = new TextStyle(this.ColumnHeader)
            {
                Prefix = "G",
                Suffix = "°",
                TextAlignment = TextAlignment.Right,
            };

            this.TextForHeader = Defaults.TextForHeader;
            this.TextForFooter = Defaults.TextForFooter;
            this.TextForSubHeader = string.Empty;

            this.OriginCellContent = string.Empty;
            this.DoAutoscaleFontSizeAndLineThickness = true;
            // CCount, GCount, CIncrement and GIncrement are not set here and start at zero.
            this.Dimensions = new CanvasSize(0, 0);
        }
        public LightDistributionDataTableSettings(LightDistributionDataTableSettings settings) : base(settings)
        {
            // Runs after the base copy, walks the public properties of the source's runtime type,
            // inherited ones included, and writes each value to the property of the same name on
            // this object; values are assigned as read, so reference-typed values end up shared
            // between the two settings.
            foreach (var prop in settings.GetType().GetProperties())
            {
                // get value from source object
                var value = prop.GetValue(settings);
                // set value back to destination object
                this.GetType().GetProperty(prop.Name)?.SetValue(this, value);
            }
        }

        public string TextForHeader { get; set; }
        public string TextForSubHeader { get; set; }
        public string TextForFooter { get; set; }
        public string OriginCellContent { get; set; }
        public double OtherFlux { get; set; }
        public LightDistributionRepresentation LightDistributionRepresentation { get; set; }
        public int CCount { get; set; }
        public int GCount { get; set; }
        public double CIncrement { get; set; }
        public double GIncrement { get; set; }
        public TextStyle ColumnHeader { get; set; }
        public TextStyle RowHeader { get; set; }
        public TextStyle EvenRows { get; set; }
        public TextStyle UnevenRows { get; set; }
        public TextStyle HeaderSubHeaderAndFooter { get; set; }
    }
}
