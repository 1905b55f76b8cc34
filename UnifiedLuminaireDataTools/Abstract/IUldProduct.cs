using UnifiedLuminaireDataTools.Abstract.DataItem;

namespace UnifiedLuminaireDataTools.Abstract;

/// <summary>
/// A product that lives in a file: a ULD product or an SLD bundle.
/// </summary>
public interface IProduct
{
    /// <summary>Whether the file exists and starts with this product kind's marker line.</summary>
    bool IsFileReadable(string file);

    void LoadFile(string file);

    void SaveFile(string file);
}

/// <summary>
/// One luminaire (ULD): texts and mounting, with its data items.
/// </summary>
public interface IUldProduct : IProduct
{
    string Manufacturer { get; set; }

    /// <summary>Never empty: entry 0 is the main language.</summary>
    IList<UldText> Texts { get; }

    int ArticleId { get; set; }

    UldReferencePlanes ReferencePlane { get; set; }

    UldMountingTypes MountingType { get; set; }

    /// <summary>Holds an entry for every mounting type.</summary>
    IDictionary<UldMountingTypes, UldMountingParams> DefaultMountingParams { get; }

    UldCreatorFlag CreatorFlag { get; set; }

    uint Checksum { get; set; }

    IList<IUldDataItem> DataItems { get; }

    /// <summary>CRC-32 of the product as saved, with <see cref="Checksum"/> itself left out.</summary>
    uint CalculateChecksum();
}

/// <summary>Texts of a product or a data item in one language.</summary>
public class UldText
{
    public string ArticleName { get; set; } = string.Empty;

    public string ArticleNo { get; set; } = string.Empty;

    public string OrderNo { get; set; } = string.Empty;
}

public class UldMountingParams
{
    /// <summary>In metres.</summary>
    public double DefaultDistance { get; set; }
}

/// <summary>Which program made the product.</summary>
public enum UldCreatorFlag
{
    Unspecified,
    LUDI,
    Revit,
    ACAD,
    PhotometrySuiteEngineering,
    PhotometrySuiteEngineeringIesFile,
    PhotometrySuiteEngineeringCibseFile,
    PhotometrySuiteEngineeringLtli
}

public enum UldReferencePlanes
{
    Downward
}

public enum UldMountingTypes
{
    Floor
}
