/*
 * Answers intensity and luminance queries for the one light distribution given at construction.
 * Radian entry points convert both angles to degrees and delegate to the degree methods. The
 * degree methods interpolate through PhotometrySuite calculators that the factory builds on first
 * use. The Legacy methods forward the stored distribution and the raw query to the injected legacy
 * calculator. The two cached calculators are the only state that changes after construction, and
 * each is filled independently, so a caller that only asks for luminance never builds the
 * intensity calculator.
 */
using Landeno.PhotometrySuite.Core.Interfaces;
using LuminaireDataTools.Extensions;
using UnifiedLuminaireDataTools.Abstract.Photometry;
using UnifiedLuminaireDataTools.Extensions;
using ILightDistribution = UnifiedLuminaireDataTools.Abstract.Photometry.ILightDistribution;

namespace LuminaireDataTools.Impl
{
    /// <summary>
    /// Interpolates one light distribution; the non-legacy methods use PhotometrySuite calculators,
    /// the Legacy ones pass the same distribution to the legacy calculator.
    /// </summary>
    public class PhotometryCalculator : Abstracts.IPhotometryCalculator
    {
        /// <summary>
        /// Source of the grid, symmetry and value arrays for both the PhotometrySuite calculators
        /// and every legacy call.
        /// </summary>
        private readonly ILightDistribution _lightDistribution;
        private readonly Abstracts.IPhotometryCalculatorLegacy _calculatorLegacy;
        private readonly Abstracts.IPhotometrySuiteFactory _factory;

        /// <summary>
        /// Stays null until the first intensity query; luminance queries never touch it.
        /// </summary>
        private ILightDistributionCalculator? _intensitiesCalculator;
        private ILightDistributionCalculator? _luminanceCalculator;

        public PhotometryCalculator(
            ILightDistribution lightDistribution,
            Abstracts.IPhotometryCalculatorLegacy calculatorLegacy,
            Abstracts.IPhotometrySuiteFactory factory)
        {
            _lightDistribution = lightDistribution;
            _calculatorLegacy = calculatorLegacy;
            _factory = factory;
        }

        /// <summary>
        /// Only converts the angles; a C of π radians becomes 180° before the degree path runs.
        /// </summary>
        public double GetIntensityRadian(double cInRadian, double gInRadian, InterpolationType interpolationType)
        {
            var cInDegree = cInRadian.ToDegree();
            var gInDegree = gInRadian.ToDegree();
            return GetIntensityDegree(cInDegree, gInDegree, interpolationType);
        }

        public double GetIntensityDegree(double cInDegree, double gInDegree, InterpolationType interpolationType)
        {
            // Built on first use and reused for every later call on this instance; intensity and
            // luminance each get their own calculator.
            _intensitiesCalculator ??= GenerateNewCalculator(_lightDistribution.IntensityValues);
            // The interpolation type is mapped again on every call, since the cached calculator
            // takes it per query.
            var pType = interpolationType.ToPhotometrySuite();
            // Divided by 1000, the same division the legacy path applies.
            return _intensitiesCalculator.GetIntensity(pType, cInDegree, gInDegree, false) / Abstracts.Constants.ReferenceFlux;
        }

        /// <summary>
        /// Passes the radians through unchanged, because the legacy calculator does its own degree
        /// conversion.
        /// </summary>
        public double GetIntensityRadianLegacy(double cInRadian, double gInRadian, InterpolationType interpolationType)
        {
            // The legacy calculator holds no distribution of its own, so this instance's
            // distribution is passed on each call.
            return _calculatorLegacy.GetIntensityRadianLegacy(_lightDistribution, cInRadian, gInRadian,
                interpolationType);
        }

        public double GetIntensityDegreeLegacy(double cInDegree, double gInDegree, InterpolationType interpolationType)
        {
            return _calculatorLegacy.GetIntensityDegreeLegacy(_lightDistribution, cInDegree, gInDegree,
                interpolationType);
        }

        /// <summary>
        /// Luminance follows the same steps as GetIntensityDegree but uses its own calculator built
        /// from LuminanceValues.
        /// </summary>
        public double GetLuminanceDegree(double cInDegree, double gInDegree, InterpolationType interpolationType)
        {
            _luminanceCalculator ??= GenerateNewCalculator(_lightDistribution.LuminanceValues);
            var pType = interpolationType.ToPhotometrySuite();
            // Unlike the legacy path, this path applies no cutoff or range checks and no clamp at
            // 0. The interpolated value is only scaled by ReferenceFlux.
            return _luminanceCalculator.GetIntensity(pType, cInDegree, gInDegree, false) / Abstracts.Constants.ReferenceFlux;
        }

        public double GetLuminanceRadian(double cInRadian, double gInRadian, InterpolationType interpolationType)
        {
            var cInDegree = cInRadian.ToDegree();
            var gInDegree = gInRadian.ToDegree();
            return GetLuminanceDegree(cInDegree, gInDegree, interpolationType);
        }

        public double GetLuminanceRadianLegacy(double cInRadian, double gInRadian, InterpolationType interpolationType)
        {
            return _calculatorLegacy.GetLuminanceRadianLegacy(_lightDistribution, cInRadian, gInRadian,
                interpolationType);
        }

        /// <summary>
        /// The legacy luminance path returns 0 for angles inside the cutoff band or outside the
        /// grid.
        /// </summary>
        public double GetLuminanceDegreeLegacy(double cInDegree, double gInDegree, InterpolationType interpolationType)
        {
            return _calculatorLegacy.GetLuminanceDegreeLegacy(_lightDistribution, cInDegree, gInDegree,
                interpolationType);
        }

        /// <summary>
        /// Uses the distribution's C/G grid and symmetry with the given value grid; the cast throws
        /// InvalidCastException if the factory returns another type.
        /// </summary>
        private ILightDistributionCalculator GenerateNewCalculator(double[] values)
        {
            return (ILightDistributionCalculator)_factory.CreateLightDistribution(
                _lightDistribution.CAngles,
                _lightDistribution.GAngles,
                values,
                _lightDistribution.Symmetry,
                0d,
                false
            );
        }
    }
}
