using Landeno.PhotometrySuite.Core.Enums;

namespace Landeno.PhotometrySuite.Core.Interfaces;

/// <summary>
/// Writable view of a photometry's data (the same object the read-only view shows).
/// </summary>
public interface IPhotometryModelMutable
{
    string Manufacturer { get; set; }

    string ProductName { get; set; }

    string ProductNumber { get; set; }

    double Length { get; set; }

    double Width { get; set; }

    double Height { get; set; }

    LdtGeometry Geometry { get; set; }

    IMetadataMutable Metadata { get; }

    double[] DirectRatios { get; set; }

    List<IEquipmentMutable> Equipments { get; set; }

    IReadOnlyList<ILightEmittingObject> Leos { get; }
}
