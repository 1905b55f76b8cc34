/*
 * Reads the shipped configuration file once and checks both the raw values and the per-language
 * view made from them. Reader and Raw are static, so every test shares one parsed document.
 * LocalizeConfiguration is a separate step that takes the raw object and a language ID. A minimal
 * inline document shows that settings absent from the XML come back as empty strings and empty
 * collections rather than null.
 */
using Landeno.PlugIns.Backend.Configuration;

namespace Program.Tests;

/// <summary>The configuration 010 ships (Resources/Configuration.xml), as App reads and localises it.</summary>
public class BackendConfigurationTests
{
    private static readonly ConfigurationReader Reader = new();
    /// <summary>
    /// The path is relative, so it resolves against the test run's working directory. The file is
    /// parsed once, when the type is first used.
    /// </summary>
    private static readonly RawConfiguration Raw = Reader.ReadConfiguration(File.ReadAllText(Path.Combine("data", "010", "Configuration.xml")));

    [Fact]
    public void ShippedConfigurationIsRead()
    {
        Assert.Equal("ExampleVendor", Raw.ManufacturerOpkName);
        Assert.True(Guid.TryParse(Raw.DcfGuid, out _));
        // Sequence equality is element by element, so this also checks that 1033 is listed before
        // 1031.
        Assert.Equal([1033, 1031], Raw.SupportedLanguages);
        Assert.False(Raw.ComprehensiveSearch);
        Assert.Equal(6, Raw.Colours.Count);
    }

    // A language the configuration has no texts for (French, 1036) falls back to its first one.
    [Theory]
    [InlineData(1031, "ExampleVendor Leuchtenkatalog", "Für diesen Katalog liegt keine gültige Lizenz vor.")]
    [InlineData(1036, "ExampleVendor luminaire catalogue", "This catalogue has no valid licence.")]
    public void ShippedConfigurationIsLocalised(int languageId, string title, string licenseInvalidMessage)
    {
        var config = Reader.LocalizeConfiguration(Raw, languageId);

        Assert.Equal((title, licenseInvalidMessage), (config.Title, config.LicenseInvalidMessage));
        Assert.NotEmpty(config.CountryNotAllowedMessage);
        // These values do not depend on the language: the GUID passes through exactly as read.
        Assert.Equal(("ExampleVendor", Raw.DcfGuid, "#FF1F4E79"), (config.ManufacturerOpkName, config.DcfGuid, config.HeaderColor));
    }

    [Fact]
    public void SettingsMissingFromTheConfigurationStayEmpty()
    {
        // The document sets only ComprehensiveSearch; everything else must come out empty.
        var config = Reader.LocalizeConfiguration(Reader.ReadConfiguration("<Configuration><ComprehensiveSearch>true</ComprehensiveSearch></Configuration>"), 1031);

        Assert.True(config.ComprehensiveSearch);
        Assert.Equal(("", "", ""), (config.ManufacturerOpkName, config.Title, config.Background));
        Assert.Empty(config.AllowedCountries);
    }
}
