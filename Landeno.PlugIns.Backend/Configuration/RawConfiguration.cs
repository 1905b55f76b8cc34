namespace Landeno.PlugIns.Backend.Configuration;

/// <summary>
/// The manufacturer configuration as the plug-in ships it, with the texts of every language it
/// supports. <see cref="ConfigurationReader.LocalizeConfiguration"/> narrows it to one language.
/// </summary>
public class RawConfiguration
{
    public string ManufacturerOpkName { get; init; } = string.Empty;
    public string DcfGuid { get; init; } = string.Empty;
    public bool ComprehensiveSearch { get; init; }
    public string DatabaseForManufacturerInfo { get; init; } = string.Empty;
    /// <summary>Two-letter ISO region names the catalogue may be used in; empty means everywhere.</summary>
    public List<string> AllowedCountries { get; init; } = [];
    public Dictionary<string, string> Colours { get; init; } = [];
    /// <summary>Language ids (LCIDs) in the order the configuration lists them; the first is the default.</summary>
    public List<int> SupportedLanguages { get; init; } = [];
    /// <summary>The texts of each supported language, by language id and text name.</summary>
    public Dictionary<int, Dictionary<string, string>> Texts { get; init; } = [];
}
