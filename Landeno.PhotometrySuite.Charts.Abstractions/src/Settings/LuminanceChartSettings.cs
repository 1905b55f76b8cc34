/*
 * Configures the luminance chart: which labels and the plane legend are shown, a hint text for the
 * completely indirect case, a custom luminance value, and a list of path settings, one per plane.
 * The copy constructor hands the source to the base copy constructor, so it also throws when the
 * source layer order does not hold five entries.
 */
using System.Collections.Generic;
using Landeno.PhotometrySuite.Charts.Abstractions.Enums;
using Landeno.PhotometrySuite.Charts.Abstractions.Models;
using Landeno.PhotometrySuite.Core.Models;

namespace Landeno.PhotometrySuite.Charts.Abstractions.Settings;

public sealed class LuminanceChartSettings
    : Settings
{
    public LuminanceChartSettings() : base()
    {
        // CustomLuminance is not assigned here and so starts at zero.
        ShowAngles = true;
        ShowLuminance = true;
        ShowValueUnit = true;
        ShowPlanesLegend = true;
        HintTextForIndirectOnly = Defaults.LightDistributionBodyCompletelyIndirect;

        // Planes
        PlaneConfiguration =
        [
            new PathSettings(65, CoordSysWidth, LandenoColors.Green, LandenoColors.Transparent, new DashStyle(2, 2), LineType.Solid),
            new PathSettings(75, CoordSysWidth, LandenoColors.Blue, LandenoColors.Transparent, new DashStyle(6, 6), LineType.Solid),
            new PathSettings(85, CoordSysWidth, LandenoColors.Red, LandenoColors.Transparent, new DashStyle(16, 16), LineType.Solid)
        ];
    }

    public LuminanceChartSettings(LuminanceChartSettings settings) : base(settings)
    {
        ShowAngles = settings.ShowAngles;
        ShowLuminance = settings.ShowLuminance;
        ShowValueUnit = settings.ShowValueUnit;
        ShowPlanesLegend = settings.ShowPlanesLegend;
        HintTextForIndirectOnly = settings.HintTextForIndirectOnly;
        CustomLuminance = settings.CustomLuminance;

        // A new list is filled from the source, so adding or removing planes on the copy leaves
        // the source list unchanged; the PathSettings entries are added as they are. A null source
        // list makes the foreach throw.
        PlaneConfiguration = [];
        foreach (var item in settings.PlaneConfiguration)
        {
            PlaneConfiguration.Add(item);
        }    
    }

    public string HintTextForIndirectOnly { get; set; }
    public bool ShowValueUnit { get; set; }
    public bool ShowAngles { get; set; }
    public bool ShowLuminance { get; set; }
    public bool ShowPlanesLegend { get; set; }
    public int CustomLuminance { get; set; }

    public List<PathSettings> PlaneConfiguration
    {
        get;
        set;
    }
}
