using System.Data;
using Landeno.Datahub.Telemetry.Abstractions;
using Landeno.PlugIns.Models;
using Landeno.PlugIns.Standard.Offline.Controller;
using Microsoft.Extensions.Logging;
using Structure;
using Structure.ProcessManagement;

namespace Landeno.PlugIns.Standard.Offline.DataAccess;

/// <summary>
/// Opens the plug-in's catalogues (Catalogue.dxb beside each search table) and reads their
/// luminaires. Reading runs on a worker thread and raises <see cref="ArticlesRead"/> when done: App
/// creates its updater after starting the read, and its handler reaches the UI through the
/// dispatcher, which waits until start-up has finished.
/// </summary>
public class DatabaseAccess
{
    private const string CatalogueFile = "Catalogue.dxb";
    private static DatabaseAccess? _instance;
    private readonly ILogger _logger;

    private DatabaseAccess(IDatahubTelemetryProvider telemetryProvider) =>
        _logger = telemetryProvider.DatahubLoggerFactory.CreateLogger<DatabaseAccess>();

    public static DatabaseAccess GetInstance(IDatahubTelemetryProvider telemetryProvider) =>
        _instance ??= new DatabaseAccess(telemetryProvider);

    public event Action? ArticlesRead;

    /// <summary>The catalogue shown: the one opened, or with all opened the one for manufacturer details.</summary>
    public SearchTableLocationInformation? CurrentDatabase { get; private set; }

    /// <summary>The luminaires read last, with the label of their catalogue in the column Catalogue.</summary>
    public DataTable Luminaires { get; private set; } = new();

    public DBA InitializeDba(string catalogueFilePath) => new(catalogueFilePath);

    public void InitializeSingleDatabaseAccess(SearchTableLocationInformation database, IDatahubTelemetryProvider telemetryProvider, LanguageController languageController) =>
        ReadArticles([database], database);

    public void InitializeMultiDatabaseAccess(List<SearchTableLocationInformation> databases, IDatahubTelemetryProvider telemetryProvider,
        LanguageController languageController, string databaseForManufacturerInfo) =>
        ReadArticles(databases, databases.FirstOrDefault(d => d.DatabaseLabel == databaseForManufacturerInfo) ?? databases.FirstOrDefault());

    private void ReadArticles(List<SearchTableLocationInformation> databases, SearchTableLocationInformation? currentDatabase) =>
        Task.Run(() =>
        {
            try
            {
                var luminaires = new DataTable();
                foreach (var database in databases)
                {
                    var table = ReadLuminaires(Path.Combine(Path.GetDirectoryName(database.SearchTablePath) ?? string.Empty, CatalogueFile));
                    // Article ids repeat across catalogues, so rows are appended, never merged by key.
                    table.PrimaryKey = [];
                    var catalogue = table.Columns.Add("Catalogue", typeof(string));
                    foreach (DataRow row in table.Rows)
                    {
                        row[catalogue] = database.DatabaseLabel;
                    }
                    luminaires.Merge(table, false, MissingSchemaAction.Add);
                }
                (CurrentDatabase, Luminaires) = (currentDatabase, luminaires);
                _logger.LogInformation("{Count} luminaires read from {Databases} catalogues", luminaires.Rows.Count, databases.Count);
                ArticlesRead?.Invoke();
            }
            catch (Exception ex)
            {
                _logger.UnhandledException(ex, nameof(ReadArticles));
            }
        });

    private DataTable ReadLuminaires(string catalogueFilePath)
    {
        // The catalogue engine runs on one core, as in App.DatabaseHasArticles.
        using var singleCore = new SingleCoreMode();
        var dba = InitializeDba(catalogueFilePath);
        dba.OpenDBConnection();
        try
        {
            return dba.GetLuminaireTable();
        }
        finally
        {
            dba.CloseDBConnection();
        }
    }
}
