using Landeno.Datahub.Telemetry.Abstractions;
using Landeno.PlugIns.Models;
using Microsoft.Extensions.Logging;

namespace Landeno.PlugIns.Standard.Offline.Updater;

/// <summary>
/// Looks for catalogue updates of the plug-in. An update is a catalogue file delivered to the
/// plug-in's Updates folder (%ProgramData%\RalneRen Plugins\&lt;opk&gt;\Updates\&lt;catalogue folder&gt;\Catalogue.dxb)
/// that is newer than the installed catalogue beside the search table.
/// </summary>
public class PlugInUpdater(IDatahubTelemetryProvider telemetryProvider, List<SearchTableLocationInformation> allDatabases, string manufacturerOpkName)
{
    private const string CatalogueFile = "Catalogue.dxb";
    private readonly ILogger _logger = telemetryProvider.DatahubLoggerFactory.CreateLogger<PlugInUpdater>();

    public void CheckForUpdates()
    {
        var updatesFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData),
            "RalneRen Plugins", manufacturerOpkName, "Updates");

        var updates = allDatabases.Count(database =>
        {
            var catalogueFolder = Path.GetDirectoryName(database.SearchTablePath) ?? string.Empty;
            var update = new FileInfo(Path.Combine(updatesFolder, Path.GetFileName(catalogueFolder), CatalogueFile));
            return update.Exists && update.LastWriteTimeUtc > File.GetLastWriteTimeUtc(Path.Combine(catalogueFolder, CatalogueFile));
        });

        _logger.LogInformation("{Count} catalogue updates in {UpdatesFolder}", updates, updatesFolder);
    }
}
