using Landeno.PhotometryExport.Model.Enumerations;

namespace Landeno.PhotometryExport.Model;

/// <summary>
/// One photometry file to export: case and light-emitting sizes (mm) and shapes, C heights, the
/// photometry itself and the equipment it is measured with.
/// </summary>
/// <remarks>
/// Equality stays by reference: importers add a clone to a set and fill it afterwards, so a value
/// hash would change while the model sits in the set, and two channels' clones would collapse.
/// </remarks>
public class PhotometryFileModel
{
    public Shape3D CaseShape { get; set; }

    public Shape2D LeoShape { get; set; }

    public double LeoWidth { get; set; }

    public double LeoLength { get; set; }

    public double CaseWidth { get; set; }

    public double CaseLength { get; set; }

    public double CaseHeight { get; set; }

    public double HeightC0 { get; set; }

    public double HeightC90 { get; set; }

    public double HeightC180 { get; set; }

    public double HeightC270 { get; set; }

    public List<EquipmentModel> EquipmentModels { get; private set; } = [];

    /// <summary>The photometry file's bytes (LDT or IES).</summary>
    public byte[] PhotometryData { get; set; } = [];

    /// <summary>A deep copy: its equipment models and photometry bytes are copies too.</summary>
    public PhotometryFileModel Clone()
    {
        var clone = (PhotometryFileModel)MemberwiseClone();
        clone.EquipmentModels = EquipmentModels.Select(x => x.Clone()).ToList();
        clone.PhotometryData = (byte[])PhotometryData.Clone();
        return clone;
    }
}
