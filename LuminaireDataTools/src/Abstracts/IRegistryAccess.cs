namespace LuminaireDataTools.Abstracts;

/// <summary>
/// Abstraction over Windows registry reads used by profile configuration.
/// </summary>
public interface IRegistryAccess
{
    /// <summary>
    /// The nullable result and a fallback defaulting to null leave room to tell an absent value
    /// apart from zero.
    /// </summary>
    int? GetInt(string key, string value, int? fallback = null);
}
