/*
 * Abstract base for glare rating chart settings. Derived classes supply the viewport, the sizes,
 * the line widths and the highlight mode, while this class fixes the colours, scale and offsets.
 * Only TargetSize, RefCoordSysZRotation and BuildingRotation are settable and serialised. ToXml
 * returns the bare "GlareRatingChartSettings" element, and FromXml expects that element as a child
 * of the element it is given. A round trip therefore needs the ToXml output wrapped in a parent
 * element.
 */
using System.Xml.Linq;
using Landeno.PhotometrySuite.Charts.Abstractions.GfxBase;
using Landeno.PhotometrySuite.Core.Models;

namespace Landeno.PhotometrySuite.Charts.Abstractions.Settings;

public abstract class GlareRatingChartSettings : Settings
{
    public abstract RectangleI GetViewport();

    public abstract int Width { get; }

    public abstract int Height { get; }

    public abstract int Radius { get; }

    public abstract double LineWidth { get; }

    /// <summary>
    /// This ratio of 500 is the same for every instance and cannot be changed by derived classes.
    /// </summary>
    public double SizeToLineWidthRatio {get;} = 500.0;

    public abstract double CircleLineWidth { get; }

    public abstract double CriticalLineWidth { get; }

    public abstract double LineWidthMax { get; }

    public abstract double CriticalLineLength { get; }

    /// <summary>
    /// this option depicts the max value instead  of a circle. mutually exclusive
    /// </summary>
    public abstract bool HighlightGlobalMax { get; }


    public int TargetSize { get; set; }
    public double RefCoordSysZRotation { get; set; }
    public double BuildingRotation { get; set; }

    /// <summary>
    /// These expression-bodied members return fixed values. Only the virtual ones can be overridden
    /// to change colours or angle highlighting.
    /// </summary>
    public int ZeroPointOffset => 10;

    public virtual bool HighlightAngle => true;

    public bool ShowMin => false;

    public bool ShowMax => true;

    public int Scale => 100;
    public LandenoColor LineColor => LandenoColors.Black;
    public virtual LandenoColor MaxValueColor => LandenoColors.Black;
    public virtual LandenoColor MinValueColor => LandenoColors.GreenYellow;
    public LandenoColor HighlightAngleColor => LandenoColors.Lavender;
    public LandenoColor LimitCircleColor => LandenoColors.LightSteelBlue;
    public virtual LandenoColor CriticalColor => LandenoColors.Red;

    /// <summary>
    /// If the child or any of the three value elements is missing, this method throws. The explicit
    /// XElement casts also throw when the element text does not parse as the target type.
    /// </summary>
    public virtual void FromXml(XElement xElement)
    {
        var glareRatingChartSettings = xElement.Element("GlareRatingChartSettings");
        this.TargetSize = (int)glareRatingChartSettings!.Element("TargetSize")!;
        this.RefCoordSysZRotation = (double)glareRatingChartSettings.Element("RefCoordSysZRotation")!;
        this.BuildingRotation = (double)glareRatingChartSettings.Element("BuildingRotation")!;
    }

    /// <summary>
    /// The values are written with XElement's invariant formatting, so the explicit casts in
    /// FromXml can read them back.
    /// </summary>
    public virtual XElement ToXml()
    {
        var glareRatingChartSettings = new XElement("GlareRatingChartSettings");
        glareRatingChartSettings.Add(new XElement("TargetSize", TargetSize));
        glareRatingChartSettings.Add(new XElement("RefCoordSysZRotation", RefCoordSysZRotation));
        glareRatingChartSettings.Add(new XElement("BuildingRotation", BuildingRotation));
        return glareRatingChartSettings;
    }
}
