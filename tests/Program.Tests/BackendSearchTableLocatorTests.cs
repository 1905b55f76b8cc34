/*
 * Builds a throwaway plug-in folder and checks that SearchTableLocator finds the search-table XML
 * files in its subfolders and pairs each with a label. xUnit creates a new instance for every
 * test, so each test gets its own temp folder, and Dispose deletes that folder recursively.
 * AddCatalogue writes a minimal SearchTable document with whatever Label elements it is given. The
 * locator gets a null logger and a default telemetry source.
 */
using Landeno.Datahub.Telemetry.Abstractions;
using Landeno.PlugIns.Backend.PathFinding;
using Microsoft.Extensions.Logging.Abstractions;

namespace Program.Tests;

/// <summary>Search tables in a plug-in folder as App's GetSearchTablePaths locates them.</summary>
public sealed class BackendSearchTableLocatorTests : IDisposable
{
    private readonly string _pluginFolder = Directory.CreateTempSubdirectory("plugin").FullName;
    private readonly SearchTableLocator _locator = new(NullLoggerFactory.Instance, new InstrumentationSource(new DatahubTelemetryConfiguration()));

    public void Dispose() => Directory.Delete(_pluginFolder, true);

    /// <summary>
    /// Creates the subfolder first, since WriteAllText does not create missing directories.
    /// </summary>
    private void AddCatalogue(string folder, string fileName, string labels)
    {
        Directory.CreateDirectory(Path.Combine(_pluginFolder, folder));
        File.WriteAllText(Path.Combine(_pluginFolder, folder, fileName), $"<SearchTable>{labels}</SearchTable>");
    }

    // The label is the one in the asked language, else the first, else the catalogue's folder name.
    [Theory]
    [InlineData(1033, "Indoor luminaires")]
    [InlineData(1036, "Innenleuchten")]
    public void SearchTablesAreLocatedWithTheirLabels(int languageId, string indoorLabel)
    {
        AddCatalogue("Indoor", "SearchTable.xml", "<Label Language=\"1031\">Innenleuchten</Label><Label Language=\"1033\">Indoor luminaires</Label>");
        // The file name differs only in case and sits two levels down. It has no labels, so its
        // label is the nearest folder name, "2024".
        AddCatalogue(Path.Combine("Outdoor", "2024"), "searchtable.XML", "");
        // A non-XML file beside the search table is not returned.
        File.WriteAllText(Path.Combine(_pluginFolder, "Indoor", "Catalogue.dxb"), "");

        var found = _locator.GetSearchTablePaths(_pluginFolder, languageId);

        // Exactly two results are expected, Indoor before Outdoor, so stray files or a different
        // order fail the test.
        Assert.Equal([(Path.Combine(_pluginFolder, "Indoor", "SearchTable.xml"), indoorLabel), (Path.Combine(_pluginFolder, "Outdoor", "2024", "searchtable.XML"), "2024")],
            found.Select(f => (f.SearchTablePath, f.DatabaseLabel)));
    }

    [Fact]
    public void AnEmptyOrMissingPluginFolderHasNoSearchTables()
    {
        Assert.Empty(_locator.GetSearchTablePaths(_pluginFolder, 1031));
        // A folder that does not exist gives an empty result, not an exception.
        Assert.Empty(_locator.GetSearchTablePaths(Path.Combine(_pluginFolder, "missing"), 1031));
    }
}
