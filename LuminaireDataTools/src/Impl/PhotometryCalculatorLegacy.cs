/*
 * Interpolates intensity or luminance from a light distribution's gridded table in a given C/gamma
 * direction. The degree methods return 0 for directions outside the table or inside the cutoff
 * band. Otherwise they find the bracketing C and gamma indices, pack them with the grid into a
 * CalculationData and run linear or quadratic interpolation. The result is divided by the
 * reference flux and negative values are clamped to 0. Values are read plane by plane: plane index
 * times the gamma count, plus the gamma index. C indices wrap from the last plane to plane 0,
 * while gamma indices clamp to the last interval.
 */
using System;
using System.Runtime.CompilerServices;
using System.Threading;
using UnifiedLuminaireDataTools.Abstract.Photometry;
using UnifiedLuminaireDataTools.Extensions;

namespace LuminaireDataTools.Impl
{
    public sealed class PhotometryCalculatorLegacy : Abstracts.IPhotometryCalculatorLegacy
    {
        private static readonly SemaphoreSlim DefaultInstanceLock = new SemaphoreSlim(1, 1);

        private static Abstracts.IPhotometryCalculatorLegacy? _defaultInstance;

        public static Abstracts.IPhotometryCalculatorLegacy DefaultInstance
        {
            get
            {
                // The unlocked check lets later calls skip the semaphore. The ??= inside the lock
                // keeps threads that raced here on one instance.
                if (_defaultInstance != null)
                {
                    return _defaultInstance;
                }

                try
                {
                    DefaultInstanceLock.Wait();
                    return _defaultInstance ??= new PhotometryCalculatorLegacy();
                }
                finally
                {
                    DefaultInstanceLock.Release();
                }
            }
        }

        /// <summary>
        /// Tolerance in degrees used by SearchIdxLegacy, so an angle just below a grid angle still
        /// selects that grid angle.
        /// </summary>
        private const double Threshold = 0.0001;

        /// <summary>
        /// Working set for one call: the bracket indices, their angles and the squared grid
        /// increments used by the quadratic weights. CAngle and GAngle are settable because both
        /// interpolators round them in place.
        /// </summary>
        private sealed class CalculationData
        {
            public ILightDistribution Ld { get; }

            public double[] Values { get; }

            public double[] CAngles { get; }

            public double[] GAngles { get; }

            public double CAngle { get; set; }

            public double GAngle { get; set; }

            public int CBelow { get; }

            public int CAbove { get; }

            public int GBelow { get; }

            public int GAbove { get; }

            public double CAngleBelow { get; }

            public double CAngleAbove { get; }

            public double GAngleBelow { get; }

            public double GAngleAbove { get; }

            public double CIncrement2 { get; }

            public double GIncrement2 { get; }

            public CalculationData(ILightDistribution ld, double[] values, double cAngle, double gAngle, int cBelow,
                int cAbove, int gBelow, int gAbove)
            {
                Ld = ld;
                Values = values;
                CAngle = cAngle;
                CBelow = cBelow;
                CAbove = cAbove;
                GAngle = gAngle;
                GBelow = gBelow;
                GAbove = gAbove;
                CIncrement2 = ld.CIncrement * ld.CIncrement;
                GIncrement2 = ld.GIncrement * ld.GIncrement;
                CAngles = ld.CAngles;
                GAngles = ld.GAngles;
                CAngleBelow = CAngles[CBelow];
                CAngleAbove = CAngles[CAbove];
                GAngleBelow = GAngles[GBelow];
                GAngleAbove = GAngles[GAbove];
            }
        }

        public double GetIntensityRadianLegacy(ILightDistribution lightDistribution, double cInRadian,
            double gInRadian, InterpolationType interpolationType)
        {
            var cInDegree = cInRadian.ToDegree();
            var gInDegree = gInRadian.ToDegree();
            return GetIntensityDegreeLegacy(lightDistribution, cInDegree, gInDegree, interpolationType);
        }

        public double GetIntensityDegreeLegacy(ILightDistribution lightDistribution, double cInDegree, double gInDegree,
            InterpolationType interpolationType)
        {
            // Returns 0 in these cases: gamma strictly between CutoffBelow and CutoffAbove, gamma
            // below 0, C outside 0 to 360.0001, or gamma beyond the last tabulated angle. The
            // small margin above 360 still lets 360 itself through.
            var belowCutoffAngle =
                (gInDegree > lightDistribution.CutoffBelow && gInDegree < lightDistribution.CutoffAbove) ||
                gInDegree < 0.0d;
            var shouldIgnoreCAngle = cInDegree < 0.0d || cInDegree > 360.0001;
            var shouldIgnoreGAngle = gInDegree > lightDistribution.GAngles[^1];
            if (belowCutoffAngle || shouldIgnoreCAngle || shouldIgnoreGAngle)
            {
                return 0;
            }

            var calculationData =
                CreateCalculationIndexes(lightDistribution, lightDistribution.IntensityValues, cInDegree, gInDegree);

            var result = interpolationType == InterpolationType.Linear
                ? GetLinearInterpolatedLegacy(calculationData)
                : GetQuadraticInterpolatedLegacy(calculationData);
            // Scales the value to the reference flux; the clamp keeps the result from going below
            // 0.
            result /= Abstracts.Constants.ReferenceFlux;
            return Math.Max(result, 0);
        }

        public double GetLuminanceRadianLegacy(ILightDistribution lightDistribution, double cInRadian,
            double gInRadian, InterpolationType interpolationType)
        {
            var cInDegree = cInRadian.ToDegree();
            var gInDegree = gInRadian.ToDegree();
            return GetLuminanceDegreeLegacy(lightDistribution, cInDegree, gInDegree, interpolationType);
        }

        public double GetLuminanceDegreeLegacy(ILightDistribution lightDistribution, double cInDegree,
            double gInDegree, InterpolationType interpolationType)
        {
            // Same rejection, lookup and scaling path as GetIntensityDegreeLegacy, but reading
            // LuminanceValues instead of IntensityValues.
            var belowCutoffAngle =
                (gInDegree > lightDistribution.CutoffBelow && gInDegree < lightDistribution.CutoffAbove) ||
                gInDegree < 0.0d;
            var shouldIgnoreCAngle = cInDegree < 0.0d || cInDegree > 360.0001;
            var shouldIgnoreGAngle = gInDegree > lightDistribution.GAngles[^1];

            if (belowCutoffAngle || shouldIgnoreCAngle || shouldIgnoreGAngle)
            {
                return 0;
            }

            var calculationData =
                CreateCalculationIndexes(lightDistribution, lightDistribution.LuminanceValues, cInDegree, gInDegree);

            var result = interpolationType == InterpolationType.Linear
                ? GetLinearInterpolatedLegacy(calculationData)
                : GetQuadraticInterpolatedLegacy(calculationData);

            result /= Abstracts.Constants.ReferenceFlux;
            return Math.Max(result, 0);
        }

        private static CalculationData CreateCalculationIndexes(ILightDistribution ld, double[] values,
            double cInDegree, double gInDegree)
        {
            GetIdxPairForCLegacy(ld, cInDegree, out var cIdxBelow, out var cIdxAbove);
            GetIdxPairForGLegacy(ld, gInDegree, out var gIdxBelow, out var gIdxAbove);

            return new CalculationData(ld, values, cInDegree, gInDegree,
                cIdxBelow, cIdxAbove, gIdxBelow, gIdxAbove);
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        private static void GetIdxPairForCLegacy(ILightDistribution ld, double cInDegree, out int idxBelow, out int idxAbove)
        {
            // A low index at or past the last plane wraps to the pair (last, 0). Example: planes 0
            // to 345 in 15° steps (24 planes) and C = 350 give floor(350/15) = 23, so the pair is
            // (23, 0).
            idxBelow = idxAbove = GetLowIdxForCLegacy(ld, cInDegree);
            if (idxBelow >= ld.CAngles.Length - 1)
            {
                idxBelow = ld.CAngles.Length - 1;
                idxAbove = 0;
            }
            else
            {
                idxAbove++;
            }
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        private static void GetIdxPairForGLegacy(ILightDistribution ld, double gInDegree, out int idxBelow, out int idxAbove)
        {
            // Gamma does not wrap, so a low index at or past the last angle is pulled back to the
            // final interval. Example: angles 0 to 180 in 5° steps (37 angles) and g = 180 give
            // 36, so the pair is (35, 36).
            idxAbove = idxBelow = GetLowIdxForGLegacy(ld, gInDegree);
            if (idxBelow >= ld.GAngles.Length - 1)
            {
                idxBelow = ld.GAngles.Length - 2;
                idxAbove = ld.GAngles.Length - 1;
            }
            else
            {
                idxAbove++;
            }
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        private static int GetLowIdxForCLegacy(ILightDistribution ld, double cInDegree)
        {
            // Above 0.01 the planes are taken as evenly spaced from 0 and the index is a floor
            // division, e.g. 37° with a 15° step gives 2. Otherwise the search starts at the first
            // quadrant boundary (C90, C180, C270 or the last plane) above the angle and walks down
            // from there.
            if (ld.CIncrement > 0.01)
            {
                return (int)Math.Floor(cInDegree / ld.CIncrement);
            }

            var startIdx = ld.CAngles.Length - 1;
            if (cInDegree < ld.CAngles[ld.C90Index])
            {
                startIdx = ld.C90Index;
            }
            else if (cInDegree < ld.CAngles[ld.C180Index])
            {
                startIdx = ld.C180Index;
            }
            else if (cInDegree < ld.CAngles[ld.C270Index])
            {
                startIdx = ld.C270Index;
            }

            return SearchIdxLegacy(ld.CAngles, cInDegree, 0, startIdx);
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        private static int GetLowIdxForGLegacy(ILightDistribution ld, double gInDegree)
        {
            // The same floor division is used for gamma as for C when the increment is above 0.01.
            // Otherwise the walk starts from the last angle.
            if (ld.GIncrement > 0.01)
            {
                return (int)Math.Floor(gInDegree / ld.GIncrement);
            }

            return SearchIdxLegacy(ld.GAngles, gInDegree, 0, ld.GAngles.Length - 1);
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        private static int SearchIdxLegacy(double[] values, double value, int idxBelow, int idxAbove)
        {
            // Walks down from the upper index and returns the highest index whose angle is at most
            // value + Threshold, or the lower bound if none is. Example: angles [0, 10, 20] and
            // value 9.99995 give index 1.
            if (idxAbove < idxBelow)
            {
                var tempIdx = idxBelow;
                idxBelow = idxAbove;
                idxAbove = tempIdx;
            }

            while (idxAbove > idxBelow && values[idxAbove] > value + Threshold)
            {
                idxAbove--;
            }

            return idxAbove;
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        private static double GetLinearInterpolatedLegacy(CalculationData calculationData)
        {
            // Rounds to two decimals, e.g. 12.3456 becomes floor(1235.06) / 100 = 12.35. Both
            // angles are written back into calculationData.
            calculationData.CAngle = Math.Floor(100 * calculationData.CAngle + 0.5) / 100;
            calculationData.GAngle = Math.Floor(100 * calculationData.GAngle + 0.5) / 100;

            double t;
            // For SymmetricTo360 the C weight is 0, so only the lower plane's values are read.
            if (calculationData.Ld.Symmetry != LdtSymmetry.SymmetricTo360)
            {
                var cAngleNext = calculationData.CAngleAbove;
                var cAngleBelow = calculationData.CAngleBelow;
                // When the upper plane has wrapped to index 0, the span runs through 360. Example:
                // planes 345 and 0 with C = 350 give t = 5 / (0 + 360 - 345) = 1/3.
                t = cAngleBelow < cAngleNext
                    ? (calculationData.CAngle - cAngleBelow) / (cAngleNext - cAngleBelow)
                    : (calculationData.CAngle - cAngleBelow) / (cAngleNext + 360 - cAngleBelow);
            }
            else
            {
                t = 0;
            }

            // This is the fraction of the gamma interval, i.e. (g - gBelow) / (gAbove - gBelow).
            // Example: g = 12 between 10 and 15 gives 0.4.
            var u = (calculationData.GAngleBelow - calculationData.GAngle) /
                    (calculationData.GAngleBelow - calculationData.GAngleAbove);

            // Start offsets of the lower and upper planes in the plane-by-plane value array.
            var offsetStart = calculationData.CBelow * calculationData.Ld.GAngles.Length;
            var offsetEnd = calculationData.CAbove * calculationData.Ld.GAngles.Length;

            var a = calculationData.Values[offsetStart + calculationData.GBelow];
            var c = calculationData.Values[offsetStart + calculationData.GAbove];
            // b and d interpolate across C at the lower and upper gamma rows; the return then
            // interpolates between them across gamma.
            var b = a - t * (a - calculationData.Values[offsetEnd + calculationData.GBelow]);
            var d = c - t * (c - calculationData.Values[offsetEnd + calculationData.GAbove]);
            return b - u * (b - d);
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        private static double GetQuadraticInterpolatedLegacy(CalculationData calculationData)
        {
            calculationData.CAngle = Math.Floor(100 * calculationData.CAngle + 0.5) / 100;
            calculationData.GAngle = Math.Floor(100 * calculationData.GAngle + 0.5) / 100;
            // When the lower index opens the first or the last interval in either direction,
            // linear is used instead of the three-point stencil. On a full circle the last C
            // interval runs from the last plane to 360, where the stencil would take plane 0 at
            // angle 0.
            if (calculationData.GBelow == 0 || calculationData.GBelow == calculationData.Ld.GAngles.Length - 2 ||
                calculationData.CBelow == 0 || calculationData.CBelow >= calculationData.Ld.CAngles.Length - 2)
            {
                return GetLinearInterpolatedLegacy(calculationData);
            }

            // Picks three-point stencils on each axis, leaning toward the nearer bracket. The
            // guard above keeps CBelow between 1 and the plane count minus 3, and GBelow away from
            // the first and last intervals.
            var (xIndexStart, xIndex, xIndexEnd) = CalculateFieldIndexesForPlanes(calculationData);
            var (yIndexStart, yIndex, yIndexEnd) = CalculateFieldIndexesForAngles(calculationData);

            double x, xd;
            // x and xd are the Lagrange weights of the middle and end stencil points, with the
            // evenly spaced form when CIncrement is positive. Example: nodes 0, 10, 20 and C = 5
            // give x = 5·15/100 = 0.75 and xd = 5·(−5)/200 = −0.125.
            if (calculationData.Ld.CIncrement > 0.0d)
            {
                x = ((calculationData.CAngle - calculationData.CAngles[xIndexStart]) *
                     (calculationData.CAngles[xIndexEnd] - calculationData.CAngle)) /
                    calculationData.CIncrement2;
                xd = ((calculationData.CAngle - calculationData.CAngles[xIndexStart]) *
                      (calculationData.CAngle - calculationData.CAngles[xIndex])) /
                     (2.0d * calculationData.CIncrement2);
            }
            else
            {
                x = ((calculationData.CAngle - calculationData.CAngles[xIndexStart]) *
                     (calculationData.CAngle - calculationData.CAngles[xIndexEnd])) /
                    ((calculationData.CAngles[xIndex] - calculationData.CAngles[xIndexEnd]) *
                     (calculationData.CAngles[xIndex] - calculationData.CAngles[xIndexStart]));

                xd = ((calculationData.CAngle - calculationData.CAngles[xIndexStart]) *
                      (calculationData.CAngle - calculationData.CAngles[xIndex])) /
                     ((calculationData.CAngles[xIndexEnd] - calculationData.CAngles[xIndex]) *
                      (calculationData.CAngles[xIndexEnd] - calculationData.CAngles[xIndexStart]));
            }

            // The three weights sum to 1, so the start weight is the remainder; in the example
            // above it is 0.375.
            var xdd = 1.0d - x - xd;
            double y, yd, yy, yyd, yyy;
            var xOffset = xIndexStart * calculationData.GAngles.Length;
            var xDOffset = xIndex * calculationData.GAngles.Length;
            var xdDOffset = xIndexEnd * calculationData.GAngles.Length;
            // y, yd and yy are the C-interpolated values at the start, middle and end gamma rows
            // of the stencil.
            y = (xdd * calculationData.Values[xOffset + yIndexStart]) +
                (x * calculationData.Values[xDOffset + yIndexStart]) +
                (xd * calculationData.Values[xdDOffset + yIndexStart]);

            yd = (xdd * calculationData.Values[xOffset + yIndex]) +
                (x * calculationData.Values[xDOffset + yIndex]) +
                (xd * calculationData.Values[xdDOffset + yIndex]);

            yy = (xdd * calculationData.Values[xOffset + yIndexEnd]) + (x * calculationData.Values[xDOffset + yIndexEnd]) + (xd * calculationData.Values[xdDOffset + yIndexEnd]);

            var zStart = calculationData.GAngle - calculationData.GAngles[yIndexStart];
            var zIntermediate = calculationData.GAngle - calculationData.GAngles[yIndex];
            double zd;
            double zdd;
            // Gamma uses the same Lagrange construction: zd weights the middle row and zdd the end
            // row, with the evenly spaced form when GIncrement is positive.
            if (calculationData.Ld.GIncrement > 0.0d)
            {
                zd = (zStart * (calculationData.GAngles[yIndexEnd] - calculationData.GAngle)) / calculationData.GIncrement2;
                zdd = (zIntermediate * zStart) / (2.0d * calculationData.GIncrement2);
            }
            else
            {
                var gInterval = calculationData.GAngles[yIndexEnd] - calculationData.GAngles[yIndex];
                zd = (zStart * (calculationData.GAngles[yIndexEnd] - calculationData.GAngle)) /
                     (gInterval * (calculationData.GAngles[yIndex] - calculationData.GAngles[yIndexStart]));
                zdd = (zIntermediate * zStart) /
                      (gInterval * (calculationData.GAngles[yIndexEnd] - calculationData.GAngles[yIndexStart]));
            }

            // Combines the three rows with weights (1 - zd - zdd, zd, zdd) and clamps the sum at
            // 0, since quadratic weights can overshoot.
            yyd = (1.0d - zd - zdd) * y + (zd * yd);
            yyy = zdd * yy;
            return Math.Max(yyd + yyy, 0);
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        private static (int Start, int Intermediate, int End) CalculateFieldIndexesForPlanes(
            CalculationData calculationData)
        {
            // If C is nearer the lower plane, the stencil is (CBelow−1, CBelow, CAbove), with a
            // start below 0 wrapping to the last plane. Otherwise, including ties, it is (CBelow,
            // CAbove, CAbove+1), with indices past the end wrapped by modulo.
            if (Math.Abs(calculationData.CAngle - calculationData.CAngleBelow) <
                Math.Abs(calculationData.CAngle - calculationData.CAngleAbove))
            {
                var xIndexStart = calculationData.CBelow - 1;
                if (xIndexStart < 0)
                {
                    xIndexStart = calculationData.CAngles.Length - 1;
                }

                return (xIndexStart, calculationData.CBelow, calculationData.CAbove);
            }

            var xIndex = calculationData.CAbove;
            var xIndexEnd = calculationData.CAbove + 1;
            if (xIndex > calculationData.CAngles.Length - 1)
            {
                xIndex %= calculationData.CAngles.Length;
            }

            if (xIndexEnd > calculationData.CAngles.Length - 1)
            {
                xIndexEnd %= calculationData.CAngles.Length;
            }

            return (calculationData.CBelow, xIndex, xIndexEnd);
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        private static (int Start, int Intermediate, int End) CalculateFieldIndexesForAngles(
            CalculationData calculationData)
        {
            // Gamma does not wrap, so stencils that would run off either end are clamped to the
            // first three or last three angles instead.
            if (Math.Abs(calculationData.GAngle - calculationData.GAngleBelow) <
                Math.Abs(calculationData.GAngle - calculationData.GAngleAbove))
            {
                var yIndexStart = calculationData.GBelow - 1;
                if (yIndexStart < 0)
                {
                    return (0, 1, 2);
                }
                else
                {
                    return (yIndexStart, calculationData.GBelow, calculationData.GAbove);
                }
            }

            var yIndex = calculationData.GAbove + 1;
            if (yIndex >= calculationData.GAngles.Length)
            {
                return (calculationData.GAngles.Length - 3, calculationData.GAngles.Length - 2,
                    calculationData.GAngles.Length - 1);
            }

            return (calculationData.GBelow, calculationData.GAbove, yIndex);
        }
    }
}
