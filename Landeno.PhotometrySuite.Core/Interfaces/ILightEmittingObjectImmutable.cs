using Landeno.PhotometrySuite.Core.Enums;

namespace Landeno.PhotometrySuite.Core.Interfaces;

/// <summary>
/// A light-emitting object (LEO): its luminous area in mm and its photometry. The angle and
/// intensity members show its photometry's.
/// </summary>
public interface ILightEmittingObjectImmutable
{
    ILightDistribution Photometry { get; }

    double Length { get; }

    double Width { get; }

    double HeightC0 { get; }

    double HeightC90 { get; }

    double HeightC180 { get; }

    double HeightC270 { get; }

    double[] CAngles { get; }

    double[] GAngles { get; }

    double[] IValues { get; }

    LdtSymmetry LdtSymmetry { get; }

    double CIncrement { get; }

    double GIncrement { get; }

    bool IsAbsolutePhotometry { get; }
}
