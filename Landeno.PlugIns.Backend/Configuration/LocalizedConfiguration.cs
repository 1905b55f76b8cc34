namespace Landeno.PlugIns.Backend.Configuration;

/// <summary>
/// The configuration for the language the program runs in. It goes into the tracking record, so it
/// keeps to plain serialisable properties.
/// </summary>
public class LocalizedConfiguration
{
    public string ManufacturerOpkName { get; init; } = string.Empty;
    public string DcfGuid { get; init; } = string.Empty;
    public bool ComprehensiveSearch { get; init; }
    public string DatabaseForManufacturerInfo { get; init; } = string.Empty;
    public List<string> AllowedCountries { get; init; } = [];

    // Colour names or #AARRGGBB values, as WPF's ColorConverter reads them.
    public string HoverButtonForeground { get; init; } = string.Empty;
    public string HoverButtonBackground { get; init; } = string.Empty;
    public string Background { get; init; } = string.Empty;
    public string HeaderColor { get; init; } = string.Empty;
    public string Foreground { get; init; } = string.Empty;
    public string LinkTextColor { get; init; } = string.Empty;

    public string Title { get; init; } = string.Empty;
    public string LicenseInvalidMessage { get; init; } = string.Empty;
    public string CountryNotAllowedMessage { get; init; } = string.Empty;
}
