using Landeno.PhotometrySuite.Core.Enums;
using Landeno.PhotometrySuite.Core.Interfaces;

namespace Landeno.PhotometrySuite.Core.Models;

/// <summary>
/// The data of a photometry; PhotometryData shows it as its read and change model.
/// </summary>
public class PhotometryModel : IPhotometryModelImmutable, IPhotometryModelMutable
{
    public string Manufacturer { get; set; } = "";

    public string ProductName { get; set; } = "";

    public string ProductNumber { get; set; } = "";

    public double Length { get; set; }

    public double Width { get; set; }

    public double Height { get; set; }

    public LdtGeometry Geometry { get; set; }

    public Metadata Metadata { get; } = new();

    public double[] DirectRatios { get; set; } = new double[10];

    /// <summary>Light output ratio the source declares, as a fraction (0 when it declares none).</summary>
    public double LightOutputRatio { get; set; }

    public List<IEquipmentMutable> Equipments { get; set; } = [];

    public List<ILightEmittingObject> Leos { get; } = [];

    IMetadataImmutable IPhotometryModelImmutable.Metadata => Metadata;

    IMetadataMutable IPhotometryModelMutable.Metadata => Metadata;

    IReadOnlyList<IEquipmentImmutable> IPhotometryModelImmutable.Equipments => Equipments;

    IReadOnlyList<ILightEmittingObjectImmutable> IPhotometryModelImmutable.Leos => Leos;

    IReadOnlyList<ILightEmittingObject> IPhotometryModelMutable.Leos => Leos;
}
