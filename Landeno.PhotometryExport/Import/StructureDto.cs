using M3DToolBox.Abstract;
using Structure;

namespace Landeno.PhotometryExport.Import.Abstractions;

/// <summary>What an import reads from the catalogue for one data item of an article.</summary>
public class StructureDto
{
    public required Article Article { get; init; }

    public required DataItem DataItem { get; init; }

    /// <summary>The data item's M3D description; when present it supplies the case sizes.</summary>
    public IM3dDescr? M3dDescr { get; init; }
}
