using Landeno.PhotometrySuite.Core.Enums;

namespace Landeno.PhotometrySuite.Core.Interfaces;

/// <summary>
/// Read-only view of a photometry's data. Sizes in mm.
/// </summary>
public interface IPhotometryModelImmutable
{
    string Manufacturer { get; }

    string ProductName { get; }

    string ProductNumber { get; }

    double Length { get; }

    double Width { get; }

    double Height { get; }

    LdtGeometry Geometry { get; }

    IMetadataImmutable Metadata { get; }

    /// <summary>Direct ratios for the room indices 0.6 .. 5 (10 values).</summary>
    double[] DirectRatios { get; }

    IReadOnlyList<IEquipmentImmutable> Equipments { get; }

    IReadOnlyList<ILightEmittingObjectImmutable> Leos { get; }
}
