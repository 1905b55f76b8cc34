/*
 * Turns the configuration XML into a RawConfiguration, then into a LocalizedConfiguration for one
 * language. Absent elements, attributes and texts end up as empty strings or collections.
 * Malformed XML, a Language without Id, or a repeated Id or element name within one language
 * throws instead.
 */
using System.Xml.Linq;

namespace Landeno.PlugIns.Backend.Configuration;

/// <summary>
/// Reads the manufacturer configuration (an XML text, see 010's Resources/Configuration.xml) and
/// localises it for one language.
/// </summary>
public class ConfigurationReader
{
    public RawConfiguration ReadConfiguration(string configuration)
    {
        var root = XElement.Parse(configuration);
        // Trims the element's text; a missing element gives an empty string.
        string Value(string name) => root.Element(name)?.Value.Trim() ?? string.Empty;
        // Languages in document order; that order picks the fallback in LocalizeConfiguration.
        var languages = root.Element("Languages")?.Elements("Language").ToList() ?? [];

        // ComprehensiveSearch is true only for text that bool.TryParse reads as true. Countries
        // are split on single spaces, so tabs or line breaks inside stay part of a code. Colours
        // map each attribute of the Colours element to its value.
        return new RawConfiguration
        {
            ManufacturerOpkName = Value(nameof(RawConfiguration.ManufacturerOpkName)),
            DcfGuid = Value(nameof(RawConfiguration.DcfGuid)),
            ComprehensiveSearch = bool.TryParse(Value(nameof(RawConfiguration.ComprehensiveSearch)), out var comprehensive) && comprehensive,
            DatabaseForManufacturerInfo = Value(nameof(RawConfiguration.DatabaseForManufacturerInfo)),
            AllowedCountries = [.. Value(nameof(RawConfiguration.AllowedCountries)).Split(' ', StringSplitOptions.RemoveEmptyEntries)],
            Colours = root.Element(nameof(RawConfiguration.Colours))?.Attributes().ToDictionary(a => a.Name.LocalName, a => a.Value) ?? [],
            SupportedLanguages = [.. languages.Select(l => (int)l.Attribute("Id")!)],
            Texts = languages.ToDictionary(l => (int)l.Attribute("Id")!, l => l.Elements().ToDictionary(e => e.Name.LocalName, e => e.Value.Trim()))
        };
    }

    /// <summary>
    /// Texts[l] always exists here, because SupportedLanguages and Texts come from the same
    /// Language list.
    /// </summary>
    public LocalizedConfiguration LocalizeConfiguration(RawConfiguration rawConfiguration, int languageId)
    {
        // A language without texts of its own gets those of the first language configured.
        var texts = rawConfiguration.Texts.GetValueOrDefault(languageId)
                    ?? rawConfiguration.SupportedLanguages.Select(l => rawConfiguration.Texts[l]).FirstOrDefault()
                    ?? [];
        // With no language configured, texts is empty; any missing text or colour name yields an
        // empty string.
        string Text(string name) => texts.GetValueOrDefault(name, string.Empty);
        string Colour(string name) => rawConfiguration.Colours.GetValueOrDefault(name, string.Empty);

        return new LocalizedConfiguration
        {
            ManufacturerOpkName = rawConfiguration.ManufacturerOpkName,
            DcfGuid = rawConfiguration.DcfGuid,
            ComprehensiveSearch = rawConfiguration.ComprehensiveSearch,
            DatabaseForManufacturerInfo = rawConfiguration.DatabaseForManufacturerInfo,
            AllowedCountries = rawConfiguration.AllowedCountries,
            HoverButtonForeground = Colour(nameof(LocalizedConfiguration.HoverButtonForeground)),
            HoverButtonBackground = Colour(nameof(LocalizedConfiguration.HoverButtonBackground)),
            Background = Colour(nameof(LocalizedConfiguration.Background)),
            HeaderColor = Colour(nameof(LocalizedConfiguration.HeaderColor)),
            Foreground = Colour(nameof(LocalizedConfiguration.Foreground)),
            LinkTextColor = Colour(nameof(LocalizedConfiguration.LinkTextColor)),
            Title = Text(nameof(LocalizedConfiguration.Title)),
            LicenseInvalidMessage = Text(nameof(LocalizedConfiguration.LicenseInvalidMessage)),
            CountryNotAllowedMessage = Text(nameof(LocalizedConfiguration.CountryNotAllowedMessage))
        };
    }
}
