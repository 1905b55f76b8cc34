/*
 * Settings for the UGR table: the Reflections matrix, the other-flux value, the space-to-height
 * ratio and standard, the label texts and a set of TextStyle objects for the table's regions. The
 * default constructor builds Default first and derives most other styles from it, then uses a 700
 * by 800 canvas with autoscaling on and no frame. The copy constructor copies the base values, the
 * matrix element by element and the remaining properties, but rebuilds Default from fixed values.
 */
using System;
using Landeno.PhotometrySuite.Charts.Abstractions.Enums;
using Landeno.PhotometrySuite.Core.Enums;
using Landeno.PhotometrySuite.Charts.Abstractions.GfxBase;
using Landeno.PhotometrySuite.Core.Models;

namespace Landeno.PhotometrySuite.Charts.Abstractions.Settings;

/// <summary>
/// Settings for the UGR table.
/// </summary>
public sealed class UgrTableSettings : Settings
{
    /// <summary>
    /// Initializes a new instance of the <see cref="UgrTableSettings"/> class to default.
    /// </summary>
    public UgrTableSettings() : base()
    {
        OtherFlux = 0.0;
        // Five rows of three values each; the copy constructor allocates exactly this shape, so
        // Reflections is expected to stay 5 by 3.
        Reflections = new[,]
        {
            {0.7, 0.5, 0.2},
            {0.7, 0.3, 0.2},
            {0.5, 0.5, 0.2},
            {0.5, 0.3, 0.2},
            {0.3, 0.3, 0.2}
        };
        SpaceToHeightRatio = UgrShr._0;
        UgrStandard = UgrStandard.Cie117;

        TextForWalls = Defaults.Walls;
        TextForCeiling = Defaults.Ceiling;
        TextForFloor = Defaults.Floor;
        TextForRoomSizeColumn = Defaults.RoomSize;
        TextForStandardTable = Defaults.StandardTable;
        TextForHeader = Defaults.GlareRating;
        TextForCorrectionSummand = Defaults.CorrectionSummand;
        TextForCrosswiseColumn = Defaults.LampCrosswiseAxis;
        TextForEndwiseColumn = Defaults.LampEndwiseAxis;
        TextForVariationOfPosition = Defaults.VariationOfPosition;
        TextForFooter = Defaults.UgrFooterLuminousFlux;
        // The sub-header starts empty rather than taking a text from Defaults.
        TextForSubHeader = string.Empty;

        // Dimensions is set before autoscaling is switched on, and switching it on recalculates at
        // once: the smaller side 700 gives ScaleFactor 700/550 ≈ 1.273, so the base font sizes 15,
        // 13 and 12 become about 19.09, 16.55 and 15.27.
        Dimensions = new CanvasSize(700, 800);
        DoAutoscaleFontSizeAndLineThickness = true;
        DrawFrame = false;

        // This fixed cell size goes into the TextStyle objects, not into the scaled font-size
        // properties of the base, so autoscaling does not change it.
        const int cellFontSize = 10;

        Default = new TextStyle
        {
            Background = LandenoColors.Transparent,
            FontColor = LandenoColors.Black,
            FontSize = cellFontSize,
            FontWeight = FontWeight.DoNotBold,
            FontName = Defaults.FontName,
            TextAlignment = Core.Enums.TextAlignment.Center,
            VerticalTextAlignment = Core.Enums.VerticalTextAlignment.Center,
            DrawCellFrame = DrawCellFrame.None,
            FrameColor = LandenoColors.Black,
            FrameThickness = 1.0,
            Digits = new Digits()
        };

        // Each derived style is constructed from Default and then overrides only the listed
        // properties, so Default must be assigned before these lines.
        ReflectionRowHeader = new TextStyle(Default)
        {
            TextAlignment = Core.Enums.TextAlignment.Left,
            DrawCellFrame = DrawCellFrame.RightBottom | DrawCellFrame.Left | DrawCellFrame.Top
        };

        ReflectionValues = new TextStyle(Default)
        {
            DrawCellFrame = DrawCellFrame.RightBottom | DrawCellFrame.Left | DrawCellFrame.Top
        };

        TableHeader = new TextStyle(Default)
        {
            FontWeight = FontWeight.DoBold,
            TextAlignment = Core.Enums.TextAlignment.Left
        };

        TableFooter = new TextStyle(Default)
        {
            TextAlignment = Core.Enums.TextAlignment.Left
        };

        // These are built from TableFooter and ReflectionValues, so they must stay after those two
        // assignments.
        VariationOfObserverPosition = new TextStyle(TableFooter);
        UgrValuesColumnHeader = new TextStyle(ReflectionValues);

        UgrValuesRowHeader = new TextStyle(Default);

        StandardTableAndCorrectionSummand = new TextStyle(Default);
    }

    /// <summary>
    /// Ctor for copying.
    /// </summary>
    public UgrTableSettings(UgrTableSettings settings) : base(settings)
    {
        OtherFlux = settings.OtherFlux;
        // Array.Copy treats both two-dimensional arrays as flat sequences in row order: a source
        // with fewer than 15 elements leaves trailing zeros, one with more makes Array.Copy throw
        // ArgumentException, and a null source throws when its Length is read.
        Reflections = new double[5, 3];
        Array.Copy(settings.Reflections, Reflections, settings.Reflections.Length);

        const int cellFontSize = 10;
        
        // Default is rebuilt with the same fixed values as in the parameterless constructor
        // instead of being taken from the source, so changes made to Default on the source do not
        // reach the copy.
        Default = new TextStyle
        {
            Background = LandenoColors.Transparent,
            FontColor = LandenoColors.Black,
            FontSize = cellFontSize,
            FontWeight = FontWeight.DoNotBold,
            FontName = Defaults.FontName,
            TextAlignment = Core.Enums.TextAlignment.Center,
            VerticalTextAlignment = Core.Enums.VerticalTextAlignment.Center,
            DrawCellFrame = DrawCellFrame.None,
            FrameColor = LandenoColors.Black,
            FrameThickness = 1.0,
            Digits = new Digits()
        };

        SpaceToHeightRatio = settings.SpaceToHeightRatio;
        UgrStandard = settings.UgrStandard;

        TextForWalls = settings.TextForWalls;
        TextForCeiling = settings.TextForCeiling;
        TextForFloor = settings.TextForFloor;
        TextForRoomSizeColumn = settings.TextForRoomSizeColumn;
        TextForStandardTable = settings.TextForStandardTable;
        TextForHeader = settings.TextForHeader;
        TextForCorrectionSummand = settings.TextForCorrectionSummand;
        TextForCrosswiseColumn = settings.TextForCrosswiseColumn;
        TextForEndwiseColumn = settings.TextForEndwiseColumn;
        TextForVariationOfPosition = settings.TextForVariationOfPosition;
        TextForFooter = settings.TextForFooter;
        TextForSubHeader = settings.TextForSubHeader;

        // These styles are assigned from the source directly rather than rebuilt from the new
        // Default.
        VariationOfObserverPosition = settings.VariationOfObserverPosition;
        UgrValuesColumnHeader = settings.UgrValuesColumnHeader;
        UgrValuesRowHeader = settings.UgrValuesRowHeader;
        StandardTableAndCorrectionSummand = settings.StandardTableAndCorrectionSummand;
        ReflectionRowHeader = settings.ReflectionRowHeader;
        ReflectionValues = settings.ReflectionValues;
        TableHeader = settings.TableHeader;
        TableFooter = settings.TableFooter;

        // The base copy constructor has already copied these three values; assigning Dimensions
        // and then the autoscale flag again recomputes the scaled sizes from the copied canvas
        // when autoscaling is on.
        Dimensions = settings.Dimensions;
        DoAutoscaleFontSizeAndLineThickness = settings.DoAutoscaleFontSizeAndLineThickness;
        DrawFrame = settings.DrawFrame;
    }

    /// <summary>
    /// Zero unless set.
    /// </summary>
    public double OtherFlux { get; set; }

    public double[,] Reflections { get; set; }

    public string TextForWalls { get; set; }

    public string TextForCeiling { get; set; }

    public string TextForFloor { get; set; }

    public string TextForCorrectionSummand { get; set; }

    public string TextForCrosswiseColumn { get; set; }

    public string TextForEndwiseColumn { get; set; }

    public string TextForHeader { get; set; }

    public string TextForSubHeader { get; set; }

    public string TextForRoomSizeColumn { get; set; }

    public string TextForStandardTable { get; set; }

    public string TextForVariationOfPosition { get; set; }

    public string TextForFooter { get; set; }

    public UgrShr SpaceToHeightRatio { get; set; }

    public UgrStandard UgrStandard { get; set; }

    /// <summary>
    /// The 'Gütetabelle'.
    /// </summary>
    public TextStyle TableHeader { get; set; }

    /// <summary>
    /// Style for 'Reflection' texts at left cell of every row.
    /// </summary>
    public TextStyle ReflectionRowHeader { get; set; }

    /// <summary>
    /// Values in standard table.
    /// </summary>
    public TextStyle ReflectionValues { get; set; }

    /// <summary>
    /// Default style sheet. 
    /// </summary>
    public TextStyle Default { get; set; }

    /// <summary>
    /// Text above the UGR matrice ('links- oder rechtseitig').
    /// </summary>
    public TextStyle UgrValuesColumnHeader { get; set; }

    /// <summary>
    /// The UGR matrice at left or right ('Crosswise/Endwise axis').
    /// </summary>
    public TextStyle UgrValuesRowHeader { get; set; } 

    /// <summary>
    /// Footer area. 
    /// </summary>
    public TextStyle TableFooter { get; set; }

    /// <summary>
    /// The style of the text 'Variation of observer position' in the footer area.
    /// </summary>
    public TextStyle VariationOfObserverPosition { get; set; }

    /// <summary>
    /// The «Standard-Tabelle' and the 'Korrekturglied' can use the same style. 
    /// </summary>
    public TextStyle StandardTableAndCorrectionSummand { get; set; }
}
