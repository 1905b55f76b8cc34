/*
 * Sizes a chart around a single glare-rating observer: the circle radius comes from its critical
 * value, and the canvas is a fixed multiple of that radius plus room for the circle outline. All
 * line widths derive from TargetSize, and the XML methods round-trip the observer and TargetSize
 * on top of the base settings.
 */
using Landeno.PhotometrySuite.Charts.Abstractions.GfxBase;
using Landeno.PhotometrySuite.Charts.Abstractions.Models;
using System.Xml.Linq;

namespace Landeno.PhotometrySuite.Charts.Abstractions.Settings
{
    public class GlareRatingPointChartSettings : GlareRatingChartSettings
    {
        public GlareRatingPointChartSettings
        (
            GlareRatingObserverData observer,

            int targetSize,

            double refCoordSysZRotation,
            double buildingRotation

        )
        {
            Observer = observer;

            TargetSize = targetSize;
            RefCoordSysZRotation = refCoordSysZRotation;
            BuildingRotation = buildingRotation;
        }

        /// <summary>
        /// Used by CreateFromXml; Observer stays null until FromXml sets it, and Radius reads it.
        /// </summary>
        private GlareRatingPointChartSettings() { }

        public sealed override RectangleI GetViewport() => new RectangleI(0, 0, Width, Height);

        public GlareRatingObserverData Observer { get; set; }
        public MutablePoint2D Center => new MutablePoint2D(Width / 2, Height / 2);
        /// <summary>
        /// With Radius 100 and LineWidth 2, CircleLineWidth is 3, so Width is 316 and Height 266;
        /// Center then uses integer division and gives (158, 133).
        /// </summary>
        public override int Width => (int)(Radius * 3.1 + 2 * CircleLineWidth);
        public override int Height => (int)(Radius * 2.6 + 2 * CircleLineWidth);

        public override int Radius => System.Convert.ToInt32((Observer.CriticalValue - ZeroPointOffset) * Scale);
        public override double LineWidth => TargetSize / SizeToLineWidthRatio;
        public override double CircleLineWidth => LineWidth * 1.5;
        public override bool HighlightGlobalMax => false;
        public override double CriticalLineWidth => LineWidth * 2;
        public override double LineWidthMax => LineWidth * 2;
        /// <summary>
        /// With those numbers (316 − 200) / 2 × 0.9 = 52.2, nine tenths of the margin on one side
        /// of the circle.
        /// </summary>
        public override double CriticalLineLength => (Width - 2 * Radius) / 2d * .9;

        public static GlareRatingPointChartSettings CreateFromXml(string filename)
        {
            XDocument doc = XDocument.Load(filename);
            var s = new GlareRatingPointChartSettings();
            s.FromXml(doc.Element(nameof(GlareRatingPointChartSettings))!);

            return s;
        }

        public override void FromXml(XElement elem)
        {
            base.FromXml(elem);

            Observer = GlareRatingObserverData.CreateFromXml(elem.Element("ObserverData")!);
            TargetSize = (int)elem.Element("TargetSize")!;
        }

        public override XElement ToXml()
        {
            var elem = new XElement(nameof(GlareRatingPointChartSettings));

            elem.Add(base.ToXml());
            elem.Add(Observer.ToXml());
            elem.Add(new XElement("TargetSize", TargetSize));

            return elem;
        }
    }
}
