/*
 * Holds the axis configuration shared by line plots: an abscissa, a major axis and an optional
 * minor axis, each described by a label text, a lower and upper limit, a step count, a sub-step
 * count and a number of digits, plus how samples are drawn. The shorter constructor fills the
 * abscissa and major axis. The longer one chains to it and then fills the minor axis, which
 * otherwise keeps the type defaults of null text and zero limits and counts.
 */
using Landeno.PhotometrySuite.Charts.Abstractions.Enums;
using Landeno.PhotometrySuite.Core.Enums;
using Landeno.PhotometrySuite.Core.Models;

namespace Landeno.PhotometrySuite.Charts.Abstractions.Settings;

public abstract class LinePlotSettings : Settings
{
    protected LinePlotSettings(
        string textForAbcissa, 
        double minLimitAbcissa, 
        double maxLimitAbcissa, 
        int stepCountAbcissa, 
        int digitsAbcissa,
        int subStepCountAbcissa, 
        string textForMajorAxis, 
        double minLimitMajorAxis, 
        double maxLimitMajorAxis,
        int stepCountMajorAxis, 
        int digitsMajorAxis,
        int subStepCountMajorAxis
    )
        : base()
    {
        // The base constructor has already run, so the sample colour and pen width start from the
        // frame colour and coordinate-system width it set (black at alpha 196 and 0.8 by default).
        // They are read once here and do not follow later changes to those two properties.
        SampleColor = FrameColor;
        SamplePenWidth = CoordSysWidth;
        TextForAbcissa = textForAbcissa;
        MinLimitAbcissa = minLimitAbcissa;
        MaxLimitAbcissa = maxLimitAbcissa;
        StepCountAbcissa = stepCountAbcissa;
        SubStepCountAbcissa = subStepCountAbcissa;
        DigitsAbcissa = digitsAbcissa;
        TextForMajorAxis = textForMajorAxis;
        MinLimitMajorAxis = minLimitMajorAxis;
        MaxLimitMajorAxis = maxLimitMajorAxis;
        StepCountMajorAxis = stepCountMajorAxis;
        SubStepCountMajorAxis = subStepCountMajorAxis;
        DigitsMajorAxis = digitsMajorAxis;
        // Derived presets such as RfRgChartSettings replace this default in their own constructor
        // body, which runs after this one.
        SampleVisualisation = SampleVisualisation.AxisProjection;
    }

    /// <summary>
    /// In the minor-axis block the sub-step count comes before the digits, while the abscissa and
    /// major-axis blocks take the digits first, so callers must pass the minor-axis arguments in
    /// that order.
    /// </summary>
    protected LinePlotSettings(
        string textForAbcissa, 
        double minLimitAbcissa, 
        double maxLimitAbcissa, 
        int stepCountAbcissa, 
        int digitsAbcissa, 
        int subStepCountAbcissa,
        string textForMajorAxis, 
        double minLimitMajorAxis,
        double maxLimitMajorAxis, 
        int stepCountMajorAxis, 
        int digitsMajorAxis, 
        int subStepCountMajorAxis,
        string textForMinorAxis, 
        double minLimitMinorAxis,
        double maxLimitMinorAxis, 
        int stepCountMinorAxis, 
        int subStepCountMinorAxis, 
        int digitsMinorAxis) 
        : this(
            textForAbcissa, 
            minLimitAbcissa, 
            maxLimitAbcissa, 
            stepCountAbcissa,
            digitsAbcissa, 
            subStepCountAbcissa, 
            textForMajorAxis, 
            minLimitMajorAxis,
            maxLimitMajorAxis, 
            stepCountMajorAxis, 
            digitsMajorAxis, 
            subStepCountMajorAxis)
    {
        TextForMinorAxis = textForMinorAxis;
        MinLimitMinorAxis = minLimitMinorAxis;
        MaxLimitMinorAxis = maxLimitMinorAxis;
        StepCountMinorAxis = stepCountMinorAxis;
        SubStepCountMinorAxis = subStepCountMinorAxis;
        DigitsMinorAxis = digitsMinorAxis;
    }

    public LandenoColor SampleColor { get; set; }
    public double SamplePenWidth { get; set; }

    public double MinLimitAbcissa { get; set; }
    public double MaxLimitAbcissa { get; set; }
    public int StepCountAbcissa { get; set; }
    public int SubStepCountAbcissa { get; set; }
    public int DigitsAbcissa { get; set; }
    public string TextForAbcissa { get; set; }

    public double MinLimitMajorAxis { get; set; }
    public double MaxLimitMajorAxis { get; set; }
    public int StepCountMajorAxis { get; set; }
    public int SubStepCountMajorAxis { get; set; }
    public int DigitsMajorAxis { get; set; }
    public string TextForMajorAxis { get; set; }

    public double MinLimitMinorAxis { get; set; }
    public double MaxLimitMinorAxis { get; set; }
    public int StepCountMinorAxis { get; set; }
    public int SubStepCountMinorAxis { get; set; }
    public int DigitsMinorAxis { get; set; }
    public string TextForMinorAxis { get; set; }

    public SampleVisualisation SampleVisualisation { get; set; }
}
