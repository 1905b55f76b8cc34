using System.Xml.Linq;
using Landeno.Datahub.Telemetry.Abstractions;
using Landeno.PlugIns.Models;
using Microsoft.Extensions.Logging;

namespace Landeno.PlugIns.Backend.PathFinding;

/// <summary>
/// Finds the catalogues of a plug-in: each catalogue folder under the plug-in folder holds a search
/// table (SearchTable.xml, with the catalogue's label per language) and the catalogue beside it.
/// </summary>
public class SearchTableLocator(ILoggerFactory loggerFactory, InstrumentationSource instrumentationSource)
{
    private const string SearchTableFileName = "SearchTable.xml";

    private readonly ILogger _logger = loggerFactory.CreateLogger<SearchTableLocator>();

    /// <summary>
    /// The search tables under <paramref name="publicFolderPath"/>, ordered by path, each labelled in
    /// the language <paramref name="languageId"/>; none when the folder does not exist.
    /// </summary>
    public List<SearchTableLocationInformation> GetSearchTablePaths(string publicFolderPath, int languageId)
    {
        using var activity = instrumentationSource.ActivitySource.StartActivity(nameof(GetSearchTablePaths));

        if (!Directory.Exists(publicFolderPath))
        {
            _logger.LogWarning("The plug-in folder {PublicFolderPath} does not exist", publicFolderPath);
            return [];
        }

        // Installers on Windows do not keep the file name's case, so it is matched without it.
        var options = new EnumerationOptions { RecurseSubdirectories = true, MatchCasing = MatchCasing.CaseInsensitive };
        var searchTables = Directory.EnumerateFiles(publicFolderPath, SearchTableFileName, options)
            .Order(StringComparer.Ordinal)
            .Select(path => new SearchTableLocationInformation(path, ReadLabel(path, languageId)))
            .ToList();

        _logger.LogInformation("{Count} search tables found in {PublicFolderPath}", searchTables.Count, publicFolderPath);
        return searchTables;
    }

    // The label in the asked language, else the first one, else the name of the catalogue's folder.
    private static string ReadLabel(string searchTablePath, int languageId)
    {
        var labels = XElement.Load(searchTablePath).Elements("Label").ToList();
        var label = labels.FirstOrDefault(l => (int?)l.Attribute("Language") == languageId) ?? labels.FirstOrDefault();
        return label?.Value.Trim() ?? Path.GetFileName(Path.GetDirectoryName(searchTablePath))!;
    }
}
