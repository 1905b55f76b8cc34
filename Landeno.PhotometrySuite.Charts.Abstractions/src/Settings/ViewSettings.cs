using Landeno.PhotometrySuite.Charts.Abstractions.Enums;
using Landeno.PhotometrySuite.Core.Enums;
using Landeno.PhotometrySuite.Core.Models;
using Landeno.PhotometrySuite.Core.Models.ObjectModel;

namespace Landeno.PhotometrySuite.Charts.Abstractions.Settings;

/// <summary>
/// Settings class for SideView plot.
/// </summary>
public sealed class ViewSettings
    : Settings
{
    /// <summary>
    /// Initializes a new instance of the <see cref="ViewSettings"/> class.
    /// </summary>
    public ViewSettings() : base()
    {
        // The defaults describe a top view. HeaderText is not tied to View, so changing View
        // leaves the top-view caption in place.
        View = ViewType.Top;

        VerticalAxisText = Defaults.VerticalAxisForViewSettings;
        HorizontalAxisText = Defaults.HorizontalAxisForViewSettings;

        HeaderText = Defaults.Topview;

        SystemOfUnits = SystemOfUnits.Metric;
        DrawWorkplane = true;
        DrawRoomDimensions = false;
        DrawMountingPoints = true;
        DrawSpacingDimensions = false;
        DrawBorderForLabels = false;
        DrawAxisDescription = false;
        DrawLuminaireIndices = false;
        DrawBoundariesForDimensions = false;
        DrawBorderForArrangement = false;

        // All pens take CoordSysWidth and FrameColor as the base constructor left them. They are
        // unscaled because autoscaling is off here: 0.8 wide, black with alpha 196. Later changes
        // to the base values do not carry over.
        RoomPenWidth = CoordSysWidth;
        RoomPenColor = FrameColor;
        RoomBrushColor = LandenoColors.Transparent;

        LuminairePenWidth = CoordSysWidth;
        LuminairePenColor = FrameColor;

        DimensionPenWidth = CoordSysWidth;
        DimensionPenColor = FrameColor;

        WorkplanePenWidth = CoordSysWidth;
        WorkplanePenColor = FrameColor;

        MountingPointColor = FrameColor;

        ArrangementBorderPenColor = FrameColor;
        ArrangementBorderPenWidth = CoordSysWidth;
        ArrangementBrushColor = LandenoColors.Transparent;

        BoundaryPenWidth = CoordSysWidth;

        VerticalAlignment = VerticalAlignment.Center;
        HorizontalAlignment = HorizontalAlignment.Center;
        // Computed once from the default 550 by 550 canvas: 550 × 0.03 = 16.5, truncated to 16.
        // Later changes to Dimensions do not update it.
        ScaleFactorPerRank = (int)(Dimensions.Width * 0.03);

        // DefaultDimensionLabelWidth stays 0 and SensorImage stays null unless the caller sets
        // them.
        LabelTextStyle = new TextStyle();
    }

    /// <summary>
    /// Get or set ViewType.
    /// </summary>
    public ViewType View { get; set; }

    /// <summary>
    /// Get or set unit to be used in showing dimensions.
    /// </summary>
    public SystemOfUnits SystemOfUnits { get; set; }

    /// <summary>
    /// Gets or sets header text.
    /// </summary>
    public string HeaderText { get; set; }

    /// <summary>
    /// Gets or sets horizontal axis text.
    /// </summary>
    public string HorizontalAxisText { get; set; }

    /// <summary>
    /// Gets or sets vertical axis text.
    /// </summary>
    public string VerticalAxisText { get; set; }

    /// <summary>
    /// Gets or sets whether the room dimensions are shown.
    /// </summary>
    public bool DrawRoomDimensions { get; set; }

    /// <summary>
    /// Gets or sets whether the spacing dimensions are shown.
    /// </summary>
    public bool DrawSpacingDimensions { get; set; }

    /// <summary>
    /// Gets or sets whether the border for the luminaire arrangement is shown.
    /// </summary>
    public bool DrawBorderForArrangement { get; set; }

    /// <summary>
    /// Gets or sets whether the axis description is shown.
    /// </summary>
    public bool DrawAxisDescription { get; set; }

    /// <summary>
    /// Gets or sets an integer describing the default width of dimension labels in points.
    /// </summary>
    public int DefaultDimensionLabelWidth { get; set; }

    /// <summary>
    /// Gets or sets whether the border for labels is shown.
    /// </summary>
    public bool DrawBorderForLabels { get; set; }

    /// <summary>
    /// Gets or sets whether the dimension boundaries are shown.
    /// </summary>
    public bool DrawBoundariesForDimensions { get; set; }

    /// <summary>
    /// Gets or sets whether mounting points are shown.
    /// </summary>
    public bool DrawMountingPoints { get; set; }

    /// <summary>
    /// Gets or sets whether luminaire indices are shown.
    /// </summary>
    public bool DrawLuminaireIndices { get; set; }

    /// <summary>
    /// Gets or sets whether the workplane is shown.
    /// </summary>
    public bool DrawWorkplane { get; set; }

    /// <summary>
    /// Gets or sets mounting points color.
    /// </summary>
    public LandenoColor MountingPointColor { get; set; }

    /// <summary>
    /// Gets or sets room brush color.
    /// </summary>
    public LandenoColor RoomBrushColor { get; set; }

    /// <summary>
    /// Gets or sets room pen width.
    /// </summary>
    public double RoomPenWidth { get; set; }

    /// <summary>
    /// Gets or sets room pen color.
    /// </summary>
    public LandenoColor RoomPenColor { get; set; }

    /// <summary>
    /// Gets or sets luminaire pen width.
    /// </summary>
    public double LuminairePenWidth { get; set; }

    /// <summary>
    /// Gets or sets luminaire pen color.
    /// </summary>
    public LandenoColor LuminairePenColor { get; set; }

    /// <summary>
    /// Gets or sets dimension pen width.
    /// </summary>
    public double DimensionPenWidth { get; set; }

    /// <summary>
    /// Pen width for dimension boundaries; it starts at CoordSysWidth like the other pens.
    /// </summary>
    public double BoundaryPenWidth { get; set; }

    /// <summary>
    /// Gets or sets dimension pen color.
    /// </summary>
    public LandenoColor DimensionPenColor { get; set; }

    /// <summary>
    /// Gets or sets Workplane pen width.
    /// </summary>
    public double WorkplanePenWidth { get; set; }

    /// <summary>
    /// Gets or sets Workplane pen color.
    /// </summary>
    public LandenoColor WorkplanePenColor { get; set; }

    /// <summary>
    /// Gets or sets border-pen-width for the luminaire-arrangement.
    /// </summary>
    public double ArrangementBorderPenWidth { get; set; }

    /// <summary>
    /// Gets or sets border-pen-color for the luminaire-arrangement.
    /// </summary>
    public LandenoColor ArrangementBorderPenColor { get; set; }

    /// <summary>
    /// Gets or sets brush-color for the luminaire-arrangement.
    /// </summary>
    public LandenoColor ArrangementBrushColor { get; set; }

    /// <summary>
    /// Gets/sets the scale factor per point rank.
    /// </summary>
    public int ScaleFactorPerRank { get; set; }

    /// <summary>
    /// Gets/sets the vertical alignment
    /// </summary>
    /// <value>The vertical alignment</value>
    public VerticalAlignment VerticalAlignment { get; set; }

    /// <summary>
    /// Gets/sets the horizontal alignment
    /// </summary>
    /// <value>The horizontal alignment</value>
    public HorizontalAlignment HorizontalAlignment { get; set; }

    /// <summary>
    /// Gets or sets the sensors to be drawn in the settings.
    /// </summary>
    public byte[] SensorImage { get; set; }

    /// <summary>
    /// Gets or sets the labels styles;
    /// </summary>
    public TextStyle LabelTextStyle { get; set; }
}
