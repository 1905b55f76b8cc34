namespace LuminaireDataTools.Abstracts;

/// <summary>
/// Access to RalneRen profile settings (registry based).
/// </summary>
public interface IRalnerenProfile
{
    /// <summary>
    /// Whether ULD export is enabled.
    /// </summary>
    bool IsUldExportEnabled();
}
