using Landeno.PhotometrySuite.Core.Enums;

namespace Landeno.PhotometrySuite.Core.Interfaces;

/// <summary>
/// A light distribution on the full C-gamma grid (symmetries expanded; one plane when rotationally
/// symmetric). IValues holds one block of GAngles.Length values per C plane, in cd/klm when
/// relative and cd when absolute; the values times ConversionFactor are the intensities.
/// </summary>
public interface ILightDistribution
{
    double[] CAngles { get; }

    double[] GAngles { get; }

    double[] IValues { get; }

    LdtSymmetry Symmetry { get; }

    /// <summary>Step between C planes in degrees, 0 when they are not evenly spaced.</summary>
    double CIncrement { get; }

    /// <summary>Step between gamma angles in degrees, 0 when they are not evenly spaced.</summary>
    double GIncrement { get; }

    bool IsAbsolute { get; }

    /// <summary>Lamp flux in lm that relative values refer to.</summary>
    double Flux { get; }

    double ConversionFactor { get; set; }
}
