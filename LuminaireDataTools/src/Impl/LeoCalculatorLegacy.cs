/*
 * Computes a luminance value for a light-emitting object in a given C/gamma direction by dividing
 * an interpolated intensity by the object's projected area and scaling by a flux. Radian input is
 * converted to degrees, then the arguments are validated, and the intensity comes from the
 * injected photometry calculator using linear interpolation. GetArea builds a SurfaceData from the
 * object's size and its four side heights. It then picks a box, sphere or cylinder projection; the
 * box case adds up a floor and four walls, each weighted by the cosine between its normal and the
 * viewing direction. A lazily created shared instance wraps the shared photometry calculator.
 */
using M3DToolBox.Impl.MathTypes;
using System;
using System.Threading;
using UnifiedLuminaireDataTools.Abstract.LightEmittingObj;
using UnifiedLuminaireDataTools.Abstract.Photometry;
using UnifiedLuminaireDataTools.Extensions;

namespace LuminaireDataTools.Impl
{
    public class LeoCalculatorLegacy : Abstracts.ILeoCalculatorLegacy
    {
        /// <summary>
        /// Source of intensities. The parameterless constructor creates a new
        /// PhotometryCalculatorLegacy, while DefaultInstance passes in the shared one.
        /// </summary>
        private readonly Abstracts.IPhotometryCalculatorLegacy _calculatorLegacy;

        private static readonly SemaphoreSlim DefaultInstanceLock = new SemaphoreSlim(1, 1);

        private static Abstracts.ILeoCalculatorLegacy _defaultInstance;

        public static Abstracts.ILeoCalculatorLegacy DefaultInstance
        {
            get
            {
                if (_defaultInstance != null)
                {
                    return _defaultInstance;
                }

                // The unlocked null check lets later calls skip the semaphore. Inside the lock,
                // ??= makes a thread that lost a race reuse the instance the winner stored instead
                // of building a second one.
                try
                {
                    DefaultInstanceLock.Wait();
                    return _defaultInstance ??=
                        new LeoCalculatorLegacy(PhotometryCalculatorLegacy.DefaultInstance);
                }
                finally
                {
                    DefaultInstanceLock.Release();
                }
            }
        }

        public LeoCalculatorLegacy() : this(new PhotometryCalculatorLegacy()) { }

        public LeoCalculatorLegacy(Abstracts.IPhotometryCalculatorLegacy calculatorLegacy)
        {
            _calculatorLegacy = calculatorLegacy;
        }

        public double CalculateLuminanceRadianLegacy(IUldLightEmittingObject leo, double cInRadian, double gInRadian, double flux)
        {
            var cInDegree = cInRadian.ToDegree();
            var gInDegree = gInRadian.ToDegree();
            return CalculateLuminanceDegreeLegacy(leo, cInDegree, gInDegree, flux);
        }

        /// <summary>
        /// Checks run in order and each throws before any intensity lookup: flux must be positive,
        /// C must lie in [-360, 360], gamma must lie in [0, 180], and PhotometricObject must be
        /// set.
        /// </summary>
        public double CalculateLuminanceDegreeLegacy(IUldLightEmittingObject leo, double cInDegree, double gInDegree, double flux)
        {
            if (flux <= 0D)
            {
                throw new ArgumentOutOfRangeException(nameof(flux), flux, $"{nameof(flux)} must be positive");
            }

            if (cInDegree is < -360D or > 360D)
            {
                throw new ArgumentOutOfRangeException(nameof(cInDegree), cInDegree, $"{nameof(cInDegree)} must between -360 and 360");
            }

            if (gInDegree is < 0D or > 180D)
            {
                throw new ArgumentOutOfRangeException(nameof(gInDegree), gInDegree, $"{nameof(gInDegree)} must between 0 and 360");
            }

            if (leo.PhotometricObject == null)
            {
                throw new ArgumentException($"Calculate luminance is only available when {nameof(leo.PhotometricObject)} is not null");
            }

            // The calculator divides by Constants.ReferenceFlux, so this intensity is per
            // reference flux; multiplying by flux below scales it to the given flux.
            var intensity = _calculatorLegacy.GetIntensityDegreeLegacy(leo.PhotometricObject, cInDegree, gInDegree, InterpolationType.Linear);
            // Only a positive flux reaches this point, so the branch runs for a positive flux
            // within ApproxZero's tolerance. It replaces the flux with the first lamp's TotalFlux,
            // or with 0 when there are no lamps.
            if (MathFunctions.ApproxZero(flux))
            {
                flux = leo.LampDatas.Count == 0
                    ? 0
                    : leo.LampDatas[0].TotalFlux;
            }

            // GetArea multiplies each dimension by 1000, so dividing by 1,000,000 brings the area
            // back to the square of the object's own size units.
            var area = GetArea(leo, cInDegree, gInDegree) / 1000000.0;
            // A zero area would make the division below divide by zero, so intensity times flux is
            // returned instead. Example: a box with no wall heights seen at gamma 90, where the
            // floor term is |cos 90| = 0.
            if (area == 0)
            {
                return intensity * flux;
            }

            return (intensity / area) * flux;
        }

        /// <summary>
        /// Width is forced to 0 for the cylinder shape so that HasBoxShape fails; a zero Size.X has
        /// the same effect. With zero width, a Length equal to HeightC0 selects the sphere, and
        /// anything else selects the cylinder.
        /// </summary>
        private double GetArea(IUldLightEmittingObject leo, double cInDegree, double gInDegree)
        {
            var surface = new SurfaceData
            {
                Width = leo.Shape2D == LightEmittingPartShape.Cylinder ? 0 : leo.Size.X * 1000,
                Length = leo.Size.Y * 1000,
                HeightC0 = leo.HeightC0 * 1000,
                HeightC90 = leo.HeightC90 * 1000,
                HeightC180 = leo.HeightC180 * 1000,
                HeightC270 = leo.HeightC270 * 1000
            };

            var cInRadian = MathFunctions.ToRadian(cInDegree);
            var gInRadian = MathFunctions.ToRadian(gInDegree);

            if (surface.HasBoxShape())
            {
                return GetProjectedAreaBoxShape(surface, cInRadian, gInRadian);
            }

            if (surface.HasSphereShape())
            {
                return GetProjectedAreaSphere(surface);
            }

            return GetProjectedAreaCylinderShape(surface, gInRadian);
        }

        /// <summary>
        /// Treats Length as the diameter: the end disc πL²/4 is scaled by |cos g| and the side
        /// rectangle Length × HeightC0 by sin g. Example: L = 100, HeightC0 = 50 and g = 90° give 0
        /// + 5000 = 5000.
        /// </summary>
        private double GetProjectedAreaCylinderShape(SurfaceData surface, double gInRadian)
        {
            var innerArea = surface.Length * surface.HeightC0;
            return surface.Length * surface.Length * Math.PI / 4 * Math.Abs(Math.Cos(gInRadian)) +
                   innerArea * Math.Sin(gInRadian);
        }

        /// <summary>
        /// Does not depend on direction: it is the disc of diameter Length, so L = 100 gives about
        /// 7854.
        /// </summary>
        private double GetProjectedAreaSphere(SurfaceData surface)
        {
            return Math.PI * (surface.Length * surface.Length) / 4;
        }

        /// <summary>
        /// The direction vector has z = -cos g, so g = 0 points along the floor normal (0,0,-1) and
        /// the floor adds Width × Length. The floor uses Abs and counts from either side, while
        /// walls use Max(cos, 0), so only walls facing the direction add area. Example: c = 0 and g
        /// = 90 give (1,0,0), so the floor adds 0 and only wall C0 adds Length × HeightC0.
        /// </summary>
        private double GetProjectedAreaBoxShape(SurfaceData surface, double cInRadian, double gInRadian)
        {
            var totalArea = 0.0;

            var vector = new Vector3D(
                Math.Cos(cInRadian) * Math.Sin(gInRadian),
                Math.Sin(cInRadian) * Math.Sin(gInRadian),
                -Math.Cos(gInRadian));

            // Floor
            var cosA = VectorNormalFloor * vector;
            totalArea += surface.Width * surface.Length * Math.Abs(cosA);

            // Wall C0
            var surfaceC0 = surface.Length * surface.HeightC0;
            // Walls with no height are skipped, so the normal product is computed only for walls
            // that have area.
            if (surfaceC0 > double.Epsilon)
            {
                cosA = VectorNormalC0 * vector;
                totalArea += surfaceC0 * Math.Max(cosA, 0);
            }

            // Wall C90
            var surfaceC90 = surface.Width * surface.HeightC90;
            if (surfaceC90 > double.Epsilon)
            {
                cosA = VectorNormalC90 * vector;
                totalArea += surfaceC90 * Math.Max(cosA, 0);
            }

            // Wall C180
            var surfaceC180 = surface.Length * surface.HeightC180;
            if (surfaceC180 > double.Epsilon)
            {
                cosA = VectorNormalC180 * vector;
                totalArea += surfaceC180 * Math.Max(cosA, 0);
            }

            // Wall C270
            var surfaceC270 = surface.Width * surface.HeightC270;
            if (surfaceC270 > double.Epsilon)
            {
                cosA = VectorNormalC270 * vector;
                totalArea += surfaceC270 * Math.Max(cosA, 0);
            }

            return totalArea;
        }

        /// <summary>
        /// Outward face normals: C0 along +X, C90 along +Y, C180 and C270 opposite those, and the
        /// floor along -Z. They must use the same axes as the direction vector built in
        /// GetProjectedAreaBoxShape.
        /// </summary>
        private static readonly Vector3D VectorNormalC0 = new Vector3D(1, 0, 0);
        private static readonly Vector3D VectorNormalC90 = new Vector3D(0, 1, 0);
        private static readonly Vector3D VectorNormalC180 = new Vector3D(-1, 0, 0);
        private static readonly Vector3D VectorNormalC270 = new Vector3D(0, -1, 0);
        private static readonly Vector3D VectorNormalFloor = new Vector3D(0, 0, -1);

        /// <summary>
        /// Emitting-part dimensions after the ×1000 scaling. HasBoxShape and HasSphereShape decide
        /// which projection GetArea uses.
        /// </summary>
        private sealed class SurfaceData
        {
            public double Width { get; set; }

            public double Length { get; set; }

            public double HeightC0 { get; set; }

            public double HeightC90 { get; set; }

            public double HeightC180 { get; set; }

            public double HeightC270 { get; set; }

            public bool HasBoxShape()
            {
                return Width > 0;
            }

            public bool HasSphereShape()
            {
                // The double.Epsilon tolerance means only a height effectively identical to the
                // length counts as a sphere.
                return Math.Abs(Length - HeightC0) < double.Epsilon && !HasBoxShape();
            }
        }
    }
}
