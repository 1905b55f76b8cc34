namespace LuminaireDataTools.Abstracts;

/// <summary>
/// Known photometric and luminaire data file types recognized by the importer.
/// </summary>
public enum FileType
{
    /// <summary>
    /// Not determined.
    /// </summary>
    Unknown,
    SLD,
    ULD,
    /// <summary>
    /// Eulumdat format.
    /// </summary>
    Eulumdat,
    /// <summary>
    /// Eulumdat-2 format.
    /// </summary>
    Eulumdat2,
    Ies,
    CibseTm14,
    Ltli,
    /// <summary>
    /// Values are implicit by position. Unknown is 0 and is the default, and inserting a member
    /// shifts every value after it.
    /// </summary>
    FileNotExists
}
