using Landeno.PhotometrySuite.Core.Models;

namespace Landeno.PhotometrySuite.Core.Interfaces;

/// <summary>
/// Calculations on a photometry's first light-emitting object.
/// </summary>
public interface IPhotometryCalculations : ILightDistributionCalculator
{
    IntegratedFluxes IntegratedFluxes { get; }

    /// <summary>Light output ratio as a fraction, chosen by the photometry's LorReturnMode.</summary>
    double GetLightOutputRatio();
}
