/*
 * Holds the settings for an emergency spacing table: mounting heights, maintenance factor,
 * escape-route input values, table colour and width, text styles, and texts. The default
 * constructor fills in example values. The copy constructor gives the clone its own list of
 * heights and its own SpacingTableInputParams object, while the text style objects are assigned
 * directly.
 */
using System.Collections.Generic;
using System.Linq;
using Landeno.PhotometrySuite.Core.Models;

namespace Landeno.PhotometrySuite.Charts.Abstractions.Settings;

public class EmergencySpacingTableSettings : DataTableSettings
{
    public EmergencySpacingTableSettings()
    {
        // There are five default mounting heights, from 1.5 to 3.5 in steps of 0.5.
        LuminaireMountingHeights = [1.5d, 2d, 2.5d, 3d, 3.5d];
        // The float literal 0.8f widens to double when stored, so the stored value is the float's
        // nearest double rather than exactly 0.8.
        MaintenanceFactor = 0.8f;
        TableColor = new(0, 0, 0);
        TableWidth = 1d;
        // These values give the default escape-route inputs: the centre-line minimum is 1, the
        // half-width minimum is 0.5, the maximum diversity is 40, and the route width is 2.
        SpacingTableInputParams = new()
        {
            EMinCenterLine = 1d,
            EMinHalfWidth = 0.5d,
            MaxDiversity = 40,
            EscapeRouteWidth = 2d
        };
        HeaderSubHeader = new();
        TextStyleTabelle = new();
        CollumHeaderTable = new();
    }

    public EmergencySpacingTableSettings(EmergencySpacingTableSettings settings) : base(settings)
    {
        DoAutoscaleFontSizeAndLineThickness = settings.DoAutoscaleFontSizeAndLineThickness;
        // ToList builds a separate list, so editing the clone's heights does not change the
        // source. The source list must not be null, or ToList throws.
        LuminaireMountingHeights = settings.LuminaireMountingHeights.ToList();
        MaintenanceFactor = settings.MaintenanceFactor;
        TableColor = settings.TableColor;
        TableWidth = settings.TableWidth;
        // A new params object is built from the source's four values, so the clone and the source
        // can change these values independently.
        SpacingTableInputParams = new()
        {
            EMinCenterLine = settings.SpacingTableInputParams.EMinCenterLine,
            EMinHalfWidth = settings.SpacingTableInputParams.EMinHalfWidth,
            MaxDiversity = settings.SpacingTableInputParams.MaxDiversity,
            EscapeRouteWidth = settings.SpacingTableInputParams.EscapeRouteWidth,
        };
        // The three TextStyle values are assigned as they are, without any copy call.
        HeaderSubHeader = settings.HeaderSubHeader;
        TextStyleTabelle = settings.TextStyleTabelle;
        CollumHeaderTable = settings.CollumHeaderTable;
        TextForHeader = settings.TextForHeader;
        TextForMaintenanceFactor = settings.TextForMaintenanceFactor;
        TextForEscapeRoutesCenter = settings.TextForEscapeRoutesCenter;
        DrawTable = settings.DrawTable;
        HeaderMountingHeight = settings.HeaderMountingHeight;
        IsEscapeRoute = settings.IsEscapeRoute;
    }

    public SpacingTableInputParams SpacingTableInputParams { get; set; }
    public double TableWidth { get; set; }
    public LandenoColor TableColor { get; set; }
    public List<double> LuminaireMountingHeights { get; set; }
    public TextStyle HeaderSubHeader { get; set; }
    public TextStyle CollumHeaderTable { get; set; }
    public TextStyle TextStyleTabelle { get; set; }
    
    public string TextForHeader { get; set; }
    public string TextForMaintenanceFactor { get; set; }
    public string TextForEscapeRoutesCenter { get; set; }

    public bool DrawTable { get; set; }

    /// <summary>
    /// the maintenance factor that the user can set
    /// </summary>
    public double MaintenanceFactor { get; set; }

    public string HeaderMountingHeight { get; set; }
    public bool IsEscapeRoute { get; set; }
}
