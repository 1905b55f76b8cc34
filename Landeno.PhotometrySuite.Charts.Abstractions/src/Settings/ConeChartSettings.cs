/*
 * Holds the layout options for a cone chart: the height, the number and mode of steps, the column
 * and legend texts, the header, the unit system, and the plane paths to draw. The default
 * constructor sets metric units, automatic steps and two planes. The cloning constructor copies
 * every value from a source instance except OtherFlux, which it resets to 0. The clone also gets
 * its own PlaneConfiguration list, so changes to one instance's list do not affect the other.
 */
using System.Collections.Generic;
using Landeno.PhotometrySuite.Charts.Abstractions.Enums;
using Landeno.PhotometrySuite.Charts.Abstractions.Models;
using Landeno.PhotometrySuite.Core.Enums;
using Landeno.PhotometrySuite.Core.Models;

namespace Landeno.PhotometrySuite.Charts.Abstractions.Settings;

public sealed class ConeChartSettings : Settings
{
    public ConeChartSettings()
    {
        Height = 3d;
        StepCount = 6;
        TextForHeightDistance = Defaults.Distance;
        TextForBeamAngle = Defaults.BeamAngle;
        TextForConeDiameter = Defaults.ConeDiameter;
        TextForIlluminance = Defaults.Illuminance;
        UserDefinedHeader = string.Empty;
        // The product-description font size starts at the inherited normal font size, as read when
        // this constructor runs.
        FontSizeProductDescriptionInPt = FontSizeNormalInPt;
        UseArticleNumberInHeader = false;
        UnitSystem = SystemOfUnits.Metric;
        ShowPlaneLegend = true;
        ShowHeightValues = true;
        ShowDiameterValues = true;
        ShowDiameterValuesInBold = false;
        ShowIlluminanceValuesInBold = false;
        StepSize = ConeStepSize.Automatic;
        IlluminanceAlignment = ConeIlluminanceAlignment.RightInOwnColumn;
        ColumnDescriptionAlignment = ConeColumnDescriptionAlignment.InsideLegend;
        Layerorder = new List<LayerType> { LayerType.Data, LayerType.CoordSys, LayerType.CoordSysLabels, LayerType.Legend, LayerType.Frame };
        
        // Both default planes share this yellow fill with an alpha of 32.
        var fillColor = LandenoColors.Yellow.WithAlpha(32);
        // There are two default planes, at 0 and 90, drawn in red and blue respectively. Both use
        // the inherited CoordSysWidth, the default DashStyle and solid lines.
        PlaneConfiguration = [new PathSettings(0, CoordSysWidth, LandenoColors.Red, fillColor, default(DashStyle), LineType.Solid),
            new PathSettings(90, CoordSysWidth, LandenoColors.Blue, fillColor, default(DashStyle), LineType.Solid)
        ];
    }

    /// <summary>
    /// Constructor for cloning
    /// </summary>
    public ConeChartSettings(ConeChartSettings settings) : base(settings)
    {
        // OtherFlux is set to 0 instead of being taken from the source, so a clone always starts
        // with zero.
        OtherFlux = 0;
        Height = settings.Height;
        StepCount = settings.StepCount;
        TextForHeightDistance = settings.TextForHeightDistance;
        TextForBeamAngle = settings.TextForBeamAngle;
        TextForConeDiameter = settings.TextForConeDiameter;
        TextForIlluminance = settings.TextForIlluminance;
        UserDefinedHeader = settings.UserDefinedHeader;
        FontSizeProductDescriptionInPt = settings.FontSizeProductDescriptionInPt;
        UseArticleNumberInHeader = settings.UseArticleNumberInHeader;
        UnitSystem = settings.UnitSystem;
        ShowPlaneLegend = settings.ShowPlaneLegend;
        ShowHeightValues = settings.ShowHeightValues;
        ShowDiameterValues = settings.ShowDiameterValues;
        ShowDiameterValuesInBold = settings.ShowDiameterValuesInBold;
        ShowIlluminanceValuesInBold = settings.ShowIlluminanceValuesInBold;
        StepSize = settings.StepSize;
        IlluminanceAlignment = settings.IlluminanceAlignment;
        ColumnDescriptionAlignment = settings.ColumnDescriptionAlignment;
        // The clone starts with a fresh empty list, so adding or removing planes on the clone
        // leaves the source list untouched.
        PlaneConfiguration = [];
        // The source must have a non-null PlaneConfiguration, otherwise this foreach throws. Each
        // item is added as it is, with no copy call.
        foreach (var pathSettings in settings.PlaneConfiguration)
        {
            PlaneConfiguration.Add(pathSettings);
        }
    }

    /// <summary>
    /// This value is not set by the default constructor, so it starts at 0 there as well.
    /// </summary>
    public double OtherFlux { get; set; }

    public int StepCount { get; set; }

    public double Height { get; set; }

    public bool ShowPlaneLegend { get; set; }

    public string TextForBeamAngle { get; set; }

    public string TextForHeightDistance { get; set; }

    public string TextForConeDiameter { get; set; }

    public string TextForIlluminance { get; set; }

    public bool ShowDiameterValues { get; set; }

    public bool ShowHeightValues { get; set; }

    public bool ShowDiameterValuesInBold { get; set; }

    public bool ShowIlluminanceValuesInBold { get; set; }

    public List<PathSettings> PlaneConfiguration { get; set; }

    public ConeStepSize StepSize { get; set; }

    public ConeIlluminanceAlignment IlluminanceAlignment { get; set; }

    public ConeColumnDescriptionAlignment ColumnDescriptionAlignment { get; set; }

    public SystemOfUnits UnitSystem { get; set; }

    public string UserDefinedHeader { get; set; }

    public bool UseArticleNumberInHeader { get; set; }

    public double FontSizeProductDescriptionInPt { get; set; }
}
