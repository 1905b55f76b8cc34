/*
 * Lays out several glare-rating observers as a rotated grid of equal circles and derives the
 * chart's size and viewport from that grid. Every observer gets the same radius, taken from the
 * largest critical value, and the gaps between circles are that radius times two stored factors.
 * ArrangeObservers writes each observer's Position from the counts, radius, gaps and Rotation, so
 * it runs last in both the full constructor and FromXml, after all of those are set.
 */
using System.Collections.Generic;
using System.Linq;
using Landeno.PhotometrySuite.Core.MathFunctions;
using Landeno.PhotometrySuite.Charts.Abstractions.GfxBase;
using Landeno.PhotometrySuite.Charts.Abstractions.Models;
using System;
using System.Xml.Linq;

namespace Landeno.PhotometrySuite.Charts.Abstractions.Settings
{
    public class GlareRatingGridChartSettings : GlareRatingChartSettings
    {
        /// <summary>
        /// Gap widths as multiples of Radius; the smaller requested distance maps to 1 and the
        /// larger to max/min, so only the proportion between the two survives.
        /// </summary>
        private double _distanceFactorX;
        private double _distanceFactorY;

        /// <summary>
        /// Rotates the four corners of the unrotated Width by Height grid about its centre and
        /// returns their integer-truncated bounds, so a turned grid still fits; the minimum values
        /// can be negative after rotation.
        /// </summary>
        public sealed override RectangleI GetViewport()
        {
            var corners = new List<Vector3D>()
            {
                new Vector3D(0, 0, 0),
                new Vector3D(Width, 0, 0),
                new Vector3D(0, Height, 0),
                new Vector3D(Width, Height, 0)
            };
            Matrix4X4.Rotate(new Vector3D(Width / 2d, Height / 2d, 0), Vector3D.ZAxis, Rotation, corners);

            var minX = (int)corners.Select(o => o.X).Min();
            var minY = (int)corners.Select(o => o.Y).Min();
            var maxX = (int)corners.Select(o => o.X).Max();
            var maxY = (int)corners.Select(o => o.Y).Max();
            return new RectangleI(minX, minY, maxX, maxY);
        }

        public IList<GlareRatingObserverData> Observers { get; }
        public bool AdjustOnX { get; set; }
        public bool AdjustOnY { get; set; }
        public int PointCountX { get; set; }
        public int PointCountY { get; set; }
        public double Rotation { get; set; }

        /// <summary>
        /// With Radius 20 and _distanceFactorX 1.5 the gap is 30; Convert.ToInt32 rounds to the
        /// nearest integer rather than truncating.
        /// </summary>
        public int PointDistanceX => Convert.ToInt32(Radius * _distanceFactorX);
        public int PointDistanceY => Convert.ToInt32(Radius * _distanceFactorY);

        public override int Width
        {
            get
            {
                // PointCountX circles of diameter 2·Radius plus PointCountX+1 gaps, one before,
                // between and after them: 3 circles, Radius 10 and gap 10 give 60 + 40 = 100.
                var width = PointCountX * Radius * 2;
                var dist = (PointCountX + 1) * PointDistanceX;
                return Convert.ToInt32(width + dist);
            }
        }

        public override int Height
        {
            get
            {
                var height = PointCountY * Radius * 2;
                var dist = (PointCountY + 1) * PointDistanceY;

                return Convert.ToInt32(height + dist);
            }
        }

        public override int Radius
        {
            // The largest CriticalValue sets every circle, so the whole layout also changes with
            // Scale and ZeroPointOffset from the base settings.
            get => Convert.ToInt32((Observers.Max(observer => observer.CriticalValue) - ZeroPointOffset) * Scale);
        }

        public override bool HighlightAngle => true;
        public override bool HighlightGlobalMax => true;

        /// <summary>
        /// Fills cells row by row, X varying fastest, in list order; centres start one gap plus one
        /// radius from the edge and step one diameter plus one gap. With Radius 10 and gap 10 the X
        /// centres are 20, 50 and 80, matching Width 100.
        /// </summary>
        private void ArrangeObservers()
        {
            int startX = PointDistanceX + Radius;
            int startY = PointDistanceY + Radius;
            int xDistance = 2 * Radius + PointDistanceX;
            int yDistance = 2 * Radius + PointDistanceY;

            using (IEnumerator<GlareRatingObserverData> e = Observers.GetEnumerator())
            {
                var center = new Vector3D(Width / 2d, Height / 2d, 0);
                for (int y = 0; y < PointCountY; y++)
                {
                    for (int x = 0; x < PointCountX; x++)
                    {
                        // Surplus cells stay empty; observers beyond PointCountX·PointCountY are
                        // never reached and keep their previous Position.
                        if (!e.MoveNext())
                        {
                            return;
                        }

                        GlareRatingObserverData observer = e.Current;

                        var pos = new Vector3D(startX + x * xDistance, startY + y * yDistance, 0);
                        // Uses the same centre and angle as GetViewport, then truncates to
                        // integers.
                        Matrix4X4.Rotate(center, Vector3D.ZAxis, Rotation, ref pos);
                        observer.Position = new MutablePoint2D((int)pos.X, (int)pos.Y);
                    }
                }
            }
        }

        public GlareRatingGridChartSettings()
        {
            this.Observers = new List<GlareRatingObserverData>();
        }

        public GlareRatingGridChartSettings
        (
            IList<GlareRatingObserverData> observers,
            int pointCountX,
            int pointCountY,
            double pointDistanceX,
            double pointDistanceY,
            bool adjustOnX,
            bool adjustOnY,
            double rotationRad,
            int targetSize,
            double refCoordSysZRotation,
            double buildingRotation
        )
        {
            this.Observers = observers;
            this.PointCountX = pointCountX;
            this.PointCountY = pointCountY;
            this.AdjustOnX = adjustOnX;
            this.AdjustOnY = adjustOnY;
            this.Rotation = rotationRad;
            this.TargetSize = targetSize;
            RefCoordSysZRotation = refCoordSysZRotation;
            BuildingRotation = buildingRotation;

            // PointDistanceX and PointDistanceY need the factors before ArrangeObservers reads
            // them.
            CalculateDistanceFactor(pointDistanceX, pointDistanceY);
            ArrangeObservers();
        }

        /// <summary>
        /// For 2 and 3 the ratio is 2/3, so X gets 1 and Y gets 1.5; for 3 and 2 the swap below
        /// gives X 1.5 and Y 1. A zero distance makes a factor infinite or NaN, which
        /// Convert.ToInt32 rejects with an OverflowException, so both must be positive.
        /// </summary>
        void CalculateDistanceFactor(double pointDistanceX, double pointDistanceY)
        {
            var min = Math.Min(pointDistanceX, pointDistanceY);
            var max = Math.Max(pointDistanceX, pointDistanceY);
            var ratio = min / max;
            var inverseRatio = 1 / ratio;
            _distanceFactorX = 1;
            _distanceFactorY = inverseRatio;

            if (pointDistanceX > pointDistanceY)
            {
                (_distanceFactorY, _distanceFactorX) = (_distanceFactorX, _distanceFactorY);
            }
        }

        public override double LineWidth => TargetSize / SizeToLineWidthRatio;
        public override double CircleLineWidth => LineWidth;
        public override double CriticalLineWidth => LineWidth;
        public override double LineWidthMax => LineWidth;
        public override double CriticalLineLength => PointDistanceX / 2d;

        public static GlareRatingGridChartSettings CreateFromXml(string filename)
        {
            XDocument doc = XDocument.Load(filename);
            var s = new GlareRatingGridChartSettings();
            s.FromXml(doc.Element(nameof(GlareRatingGridChartSettings))!);

            return s;
        }

        /// <summary>
        /// Clears and refills the existing list, which is the caller's list if the full constructor
        /// was used, then reads the stored factors without recomputing them.
        /// </summary>
        public override void FromXml(XElement elem)
        {
            base.FromXml(elem);

            Observers.Clear();
            foreach (XElement observerElement in elem.Elements("ObserverData")!)
            {
                Observers.Add(GlareRatingObserverData.CreateFromXml(observerElement));
            }

            PointCountX = (int)elem.Element("PointCountX")!;
            PointCountY = (int)elem.Element("PointCountY")!;
            _distanceFactorX = (double)elem.Element("DistanceFactorX")!;
            _distanceFactorY = (double)elem.Element("DistanceFactorY")!;

            AdjustOnX = (bool)elem.Element("AdjustOnX")!;
            AdjustOnY = (bool)elem.Element("AdjustOnY")!;
            Rotation = (double)elem.Element("Rotation")!;

            // Runs after every value the positions depend on has been loaded.
            ArrangeObservers();
        }

        /// <summary>
        /// Nests the base settings as a child and writes the factors rather than the original
        /// distances, under the names FromXml reads.
        /// </summary>
        public override XElement ToXml()
        {
            var elem = new XElement(nameof(GlareRatingGridChartSettings));

            elem.Add(base.ToXml());
            foreach (GlareRatingObserverData observer in Observers)
            {
                elem.Add(observer.ToXml());
            }

            elem.Add(new XElement(nameof(PointCountX), PointCountX));
            elem.Add(new XElement(nameof(PointCountY), PointCountY));
            elem.Add(new XElement("DistanceFactorX", _distanceFactorX));
            elem.Add(new XElement("DistanceFactorY", _distanceFactorY));
            elem.Add(new XElement(nameof(AdjustOnX), AdjustOnX));
            elem.Add(new XElement(nameof(AdjustOnY), AdjustOnY));
            elem.Add(new XElement(nameof(Rotation), Rotation));

            return elem;
        }
    }
}
