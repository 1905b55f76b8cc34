/*
 * Wraps one PhotometryModel and exposes it twice, as a read view and a change view, plus
 * calculations bound to the same model. Every constructor ends in the one taking a model, so
 * _model and Calculations are always set. The calculations look up the first light-emitting object
 * on every call, so a change made through ChangeModel shows in later results.
 */
using Landeno.PhotometrySuite.Core.Enums;
using Landeno.PhotometrySuite.Core.Interfaces;
using Landeno.PhotometrySuite.Core.MathFunctions;

namespace Landeno.PhotometrySuite.Core.Models;

/// <summary>
/// A photometry: its model and the calculations on its first light-emitting object.
/// </summary>
public class PhotometryData : IPhotometryData
{
    private readonly PhotometryModel _model;

    public PhotometryData(LorReturnMode lorReturnMode) : this(new PhotometryModel(), lorReturnMode)
    {
    }

    /// <summary>
    /// Chains first so _model exists; the calculations share that model and so see the added LEO.
    /// </summary>
    public PhotometryData(ILightEmittingObject leo, LorReturnMode lorReturnMode) : this(lorReturnMode)
    {
        _model.Leos.Add(leo);
    }

    public PhotometryData(PhotometryModel model, LorReturnMode lorReturnMode)
    {
        _model = model;
        Calculations = new PhotometryCalculations(model, lorReturnMode);
    }

    public IPhotometryModelImmutable ReadModel => _model;

    public IPhotometryModelMutable ChangeModel => _model;

    public IPhotometryCalculations Calculations { get; }

    /// <summary>
    /// With no LEO these give 0; Calculations instead index Leos[0] and need at least one whose
    /// Photometry is a LightDistribution.
    /// </summary>
    public double LeoWidth => _model.Leos.FirstOrDefault()?.Width ?? 0;

    public double LeoLength => _model.Leos.FirstOrDefault()?.Length ?? 0;

    public double LuminaireLength => _model.Length;

    public double LuminaireWidth => _model.Width;

    private sealed class PhotometryCalculations(PhotometryModel model, LorReturnMode lorReturnMode) : IPhotometryCalculations
    {
        // Read on every call: the change model may swap or edit the LEO after construction.
        private LightDistribution Distribution => (LightDistribution)model.Leos[0].Photometry;

        public IntegratedFluxes IntegratedFluxes => Distribution.IntegratedFluxes;

        public double GetLightOutputRatio()
        {
            var integrated = Distribution.IntegratedFluxes.NormalizedSum / Std.ReferenceFlux;
            var declared = model.LightOutputRatio;
            // ReturnAny trusts the file, Fallback uses the integrated ratio only when none is
            // declared, and any other mode keeps the declared one only within LorTolerance of the
            // integrated. Example: integrated 0.80, tolerance 0.05, declared 0.82 differs by 0.02
            // ≤ 0.04 and is returned; declared 0.90 differs by 0.10, so 0.80 is returned.
            return lorReturnMode switch
            {
                LorReturnMode.ReturnAny => declared,
                LorReturnMode.Fallback => declared > 0 ? declared : integrated,
                _ => Math.Abs(declared - integrated) <= Distribution.LorTolerance * integrated ? declared : integrated,
            };
        }

        public double GetIntensity(InterpolationType interpolationType, double c, double g, bool useIntensityFactor = false) =>
            Distribution.GetIntensity(interpolationType, c, g, useIntensityFactor);

        public double GetIntensityFactor() => Distribution.GetIntensityFactor();

        public CgDirection GetCgOfMaxIntensity() => Distribution.GetCgOfMaxIntensity();

        public bool TryGetBeamAngleForCPlane(double c, out double beamAngle) =>
            Distribution.TryGetBeamAngleForCPlane(c, out beamAngle);
    }
}
