/*
 * Starts and stops a WPF catalogue plug-in. The constructor reads and localizes the configuration,
 * builds the telemetry provider and language controller, and records start meters. App_OnStartup
 * then checks the licence, finds the search tables on disk, drops those without articles and
 * starts database access. When DatabaseAccess raises ArticlesRead, LoadMainWindow swaps the splash
 * screen for the main window and rewires the event so later reads only refresh the article search.
 * ChangeDatabase reinitializes access for a table picked in the window, and App_OnExit clears
 * export paths and sends the last tracking data. SetupDatahubTelemetry must run first, because it
 * assigns the logger and meters that the other instance methods use.
 */
using System.Configuration;
using System.Data;
using System.Diagnostics;
using System.Diagnostics.Metrics;
using System.Reflection;
using System.Windows;
using System.Windows.Media;
using System.Windows.Threading;
using Landeno.Datahub.Telemetry.Abstractions;
using Landeno.Datahub.Telemetry.Abstractions.Enums;
using Landeno.Datahub.Telemetry.Client;
using Landeno.Datahub.Telemetry.Tracking;
using Landeno.DCF.LicenseValidator;
using Landeno.PlugIns.Backend.Configuration;
using Landeno.PlugIns.Backend.PathFinding;
using Landeno.PlugIns.Models;
using Landeno.PlugIns.Standard.Offline.Abstractions;
using Landeno.PlugIns.Standard.Offline.Abstractions.Tracking;
using Landeno.PlugIns.Standard.Offline.Controller;
using Landeno.PlugIns.Standard.Offline.DataAccess;
using Landeno.PlugIns.Standard.Offline.LicenseHandling;
using Landeno.PlugIns.Standard.Offline.Properties;
using Landeno.PlugIns.Standard.Offline.Resources;
using Landeno.PlugIns.Standard.Offline.Services;
using Landeno.PlugIns.Standard.Offline.Updater;
using Landeno.PlugIns.Standard.Offline.View;
using Landeno.PlugIns.Standard.Offline.Wrapper;
using Microsoft.Extensions.Logging;
using OpenTelemetry;
using OpenTelemetry.Logs;
using OpenTelemetry.Metrics;
using OpenTelemetry.Trace;
using Structure;
using Structure.ProcessManagement;
using Application = System.Windows.Application;

namespace Landeno.PlugIns.Standard.Offline;

public partial class App : Application
{
    private readonly LanguageController _languageController;
    /// <summary>
    /// Assigned inside SetupDatahubTelemetry, not in the constructor body, so it is null until that
    /// call has run.
    /// </summary>
    private ILogger _logger;
    private readonly IDatahubTelemetryProvider _telemetryProvider;
    /// <summary>
    /// Created in SetupDatahubTelemetry. It is tagged with which of the two licence checks failed.
    /// </summary>
    private Counter<long> _licenseCheckFailed;
    /// <summary>
    /// Created in SetupDatahubTelemetry with unit "s". It records the seconds spent inside
    /// LoadMainWindow's dispatcher callback, including its one-second sleep.
    /// </summary>
    private Histogram<double> _splashDuration;
    private DatabaseAccess _databaseAccess;
    private PlugInUpdater _updater;
    private readonly LocalizedConfiguration _config;
    /// <summary>
    /// The subset of _searchTablePathsAll whose catalogue has at least one luminaire row. Database
    /// access and the main window use this subset.
    /// </summary>
    private List<SearchTableLocationInformation> _searchTablePaths;

    /// <summary>
    /// Every search table the locator found, unfiltered. Only the updater receives this list.
    /// </summary>
    private List<SearchTableLocationInformation> _searchTablePathsAll;
    private readonly SplashScreen _splashScreen;
    private MainWindow _mainWindow;
    /// <summary>
    /// A compile-time constant passed to both SplashScreen and MainWindow.
    /// </summary>
    private const bool DemoMode = false;

    #region Methods

    /// <summary>
    /// Constructor of class Application
    /// </summary>
    public App()
    {
        // Both lists start empty, so a failed GetSearchTablePaths leaves empty lists rather than
        // null ones.
        _searchTablePaths = [];
        _searchTablePathsAll = [];

        var configReader = new ConfigurationReader();
        var rawConfig = configReader.ReadConfiguration(Resource.Configuration);

        // Telemetry datahub client setup
        _telemetryProvider = SetupDatahubTelemetry(rawConfig);

        // SetupDatahubTelemetry has run on the line above, so the provider and _logger exist
        // before any meter or log call.
        _telemetryProvider.CommonApplicationMeters.Active.Add(1);
        _telemetryProvider.CommonApplicationMeters.Started.Add(1,
        [
            new KeyValuePair<string, object>("application.opk", rawConfig.ManufacturerOpkName),
            new KeyValuePair<string, object>("application.dcf", rawConfig.DcfGuid)
        ]);
        _telemetryProvider.CommonApplicationMeters.Country.Add(1,
            new KeyValuePair<string, object>("country", System.Globalization.RegionInfo.CurrentRegion.TwoLetterISORegionName));

        // The language controller needs the telemetry provider, and the localized configuration
        // below needs its LanguageId, so this order is required.
        _languageController = new LanguageController(rawConfig.SupportedLanguages, Environment.GetCommandLineArgs(), false, _telemetryProvider);

        _telemetryProvider.CommonApplicationMeters.Language.Add(1,
            new KeyValuePair<string, object>("lcid", _languageController.LanguageId));

        _config = configReader.LocalizeConfiguration(rawConfig, _languageController.LanguageId);
        // The cast expects the Tracker to be a SilverOfflineTrackingModelV1, as
        // SetupDatahubTelemetry builds it. Any other type throws InvalidCastException here.
        var trackingModel = (SilverOfflineTrackingModelV1)_telemetryProvider.Tracker;
        trackingModel.LocalizedConfiguration = _config;
        trackingModel.TryTrack();

        _databaseAccess = DatabaseAccess.GetInstance(_telemetryProvider);

        // The splash screen is only created here. App_OnStartup shows it, and LoadMainWindow hides
        // and closes it.
        _splashScreen = new SplashScreen(DemoMode);
    }

    private void App_OnStartup(object sender, StartupEventArgs e)
    {
        try
        {
            _logger.MethodCalled();

            using var activity = _telemetryProvider.InstrumentationSource.ActivitySource.StartActivity(nameof(App_OnStartup));

            _splashScreen.Show();

            var licenseChecker = new LicenseChecker(new MessageBoxService(), _telemetryProvider, _config);

            // Both checks run before the test, so both results are known for the counter tags even
            // when the first check fails.
            var manufacturerHasValidLicense = licenseChecker.ManufacturerHasValidLicense();
            var catalogueCanBeUsedInCurrentCountry = licenseChecker.CatalogueCanBeUsedInCurrentCountry();

            if (!manufacturerHasValidLicense || !catalogueCanBeUsedInCurrentCountry)
            {
                // For example, a valid manufacturer licence in a blocked country adds 1 with
                // manufacturerLicenseNotValid=false and catalogueCantBeUsedInCurrentCountry=true.
                _licenseCheckFailed.Add(1,
                    new KeyValuePair<string, object?>("manufacturerLicenseNotValid", !manufacturerHasValidLicense),
                    new KeyValuePair<string, object?>("catalogueCantBeUsedInCurrentCountry", !catalogueCanBeUsedInCurrentCountry));

                // The process ends with exit code 1, so no search tables are read and no window is
                // created.
                Environment.Exit(1);
                return;
            }

            // Fills both path lists. It must run before InitializeDataAccess and the updater,
            // which read them.
            GetSearchTablePaths(_config.ManufacturerOpkName);

            InitializeDataAccess();

            // The updater gets the unfiltered list, so tables without articles are still
            // considered for updates.
            _updater = new PlugInUpdater(_telemetryProvider, _searchTablePathsAll, _config.ManufacturerOpkName);
            _updater.CheckForUpdates();
        }
        catch (DcfLicenseValidatorException ex)
        {
            _logger.LogInformation(ex, "Communication with DCF failed");
            throw;
        }
        catch (Exception ex)
        {
            _logger.UnhandledException(ex, nameof(App_OnStartup));
            throw;
        }
        finally
        {
            _logger.MethodFinished();
        }
    }

    private void App_OnExit(object sender, ExitEventArgs e)
    {
        try
        {
            _logger.MethodCalled();

            // Both export paths are emptied on every exit, so each session starts without a
            // remembered export folder.
            Settings.Default.ExportPathIesXmls = string.Empty;
            Settings.Default.ExportPathPhotometries = string.Empty;
            Settings.Default.Save();

            var stopDate = DateTime.UtcNow;
            // StartedAt was set in SetupDatahubTelemetry. For example, a start at 10:00:00 and a
            // stop at 10:05:30 UTC record 330 seconds.
            _telemetryProvider.CommonApplicationMeters.ActiveDuration.Record((stopDate - _telemetryProvider.Tracker.StartedAt).Value.TotalSeconds);

            // The same timestamp is used for the duration and FinishedAt, so the two values agree.
            if (_telemetryProvider.Tracker is SilverOfflineTrackingModelV1 trackingModel)
            {
                trackingModel.FinishedAt = stopDate;
                trackingModel.TryTrack();
                trackingModel.TrySend();
            }
        }
        catch (Exception ex)
        {
            // Exceptions are logged and not rethrown, so shutdown carries on.
            _logger.UnhandledException(ex, nameof(App_OnExit));
        }
        finally
        {
            _logger.MethodFinished();
        }
    }

    private void GetSearchTablePaths(string manufacturerOpkName)
    {
        try
        {
            _logger.MethodCalled();

            using var activity = _telemetryProvider.InstrumentationSource.ActivitySource.StartActivity(nameof(GetSearchTablePaths));

            var locator = new SearchTableLocator(_telemetryProvider.DatahubLoggerFactory, _telemetryProvider.InstrumentationSource);

            // With the usual CommonApplicationData, this gives a path such as
            // C:\ProgramData\RalneRen Plugins\<opk name>.
            var publicFolderPath = Path.Combine(
                Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), @"RalneRen Plugins\" + manufacturerOpkName);

            _searchTablePathsAll = locator.GetSearchTablePaths(publicFolderPath, _languageController.LanguageId);
            // DatabaseHasArticles logs an unreadable catalogue and counts it as unusable, so the
            // others still pass the filter.
            _searchTablePaths = _searchTablePathsAll.Where(DatabaseHasArticles).ToList();
        }
        catch (Exception ex)
        {
            // Failures are swallowed. The path lists keep their previous values, which are empty
            // lists on a first run.
            _logger.UnhandledException(ex, nameof(GetSearchTablePaths));
        }
        finally
        {
            _logger.MethodFinished();
        }
    }

    /// <summary>
    /// Close the database connection and check if there are some articles in the database
    /// </summary>
    /// <param name="searchTableLocationInformation">Contains the search table path of the file which content is check</param>
    private bool DatabaseHasArticles(SearchTableLocationInformation searchTableLocationInformation)
    {
        // The catalogue is looked for next to the search table file, in the same directory.
        const string catalogueFile = "Catalogue.dxb";

        try
        {
            _logger.MethodCalled();

            // If the search table path has no directory part, this resolves to a bare relative
            // "Catalogue.dxb".
            var path = Path.Combine(Path.GetDirectoryName(searchTableLocationInformation.SearchTablePath) ?? string.Empty, catalogueFile);

            // Disposed when the method returns, after the connection has been closed.
            using var singleCore = new SingleCoreMode();

            // The catalogue is only opened briefly to count luminaires. The connection does not
            // stay open.
            var dba = _databaseAccess.InitializeDba(path);
            dba.OpenDBConnection();
            DataTable articleDataTable;
            try
            {
                articleDataTable = dba.GetLuminaireTable();
            }
            finally
            {
                // Closed also when a damaged catalogue cannot be read.
                dba.CloseDBConnection();
            }

            // A catalogue with zero luminaire rows is treated as unusable and is filtered out.
            return articleDataTable.Rows.Count > 0;
        }
        catch (Exception ex)
        {
            _logger.UnhandledException(ex, nameof(DatabaseHasArticles));
            // Any failure, such as a missing or unreadable catalogue file, counts as no articles.
            return false;
        }
        finally
        {
            _logger.MethodFinished();
        }
    }

    private void InitializeDataAccess()
    {
        try
        {
            _logger.MethodCalled();

            using var activity = _telemetryProvider.InstrumentationSource.ActivitySource.StartActivity(nameof(InitializeDataAccess));

            // GetInstance was already called in the constructor. The result is fetched again here
            // before the event is wired.
            _databaseAccess = DatabaseAccess.GetInstance(_telemetryProvider);
            // The handler is subscribed before initialization, so an ArticlesRead raised by the
            // initialize calls below reaches LoadMainWindow.
            _databaseAccess.ArticlesRead += LoadMainWindow;

            // With ComprehensiveSearch every filtered table is opened together. Otherwise one
            // table is chosen by GetSearchTablePath.
            if (_config.ComprehensiveSearch)
            {
                _databaseAccess.InitializeMultiDatabaseAccess(_searchTablePaths, _telemetryProvider, _languageController, _config.DatabaseForManufacturerInfo);
            }
            else
            {
                var searchTablePath = GetSearchTablePath();
                _databaseAccess.InitializeSingleDatabaseAccess(searchTablePath, _telemetryProvider, _languageController);
            }
        }
        catch (Exception ex)
        {
            _logger.UnhandledException(ex, nameof(InitializeDataAccess));
            throw;
        }
        finally
        {
            _logger.MethodFinished();
        }
    }

    /// <summary>
    /// Gets information of the file which content should be loaded
    /// </summary>
    /// <returns>Page information of the file which content should be loaded</returns>
    private SearchTableLocationInformation GetSearchTablePath()
    {
        // LastDatabase is written by ChangeDatabase, so the table chosen last session is reopened.
        var lastDatabase = Settings.Default.LastDatabase;
        // For example, LastDatabase "B" with labels A, B, C picks B. An empty value, or a label
        // that is no longer present such as "D", falls back to the first table. The comparison is
        // ordinal and case-sensitive.
        var path = string.IsNullOrEmpty(lastDatabase)
            ? null
            : _searchTablePaths.FirstOrDefault(x => x.DatabaseLabel.Equals(lastDatabase));

        // Indexing the first element requires at least one usable table. An empty list throws
        // ArgumentOutOfRangeException, which InitializeDataAccess logs and rethrows.
        path ??= _searchTablePaths[0];

        return path;
    }

    /// <summary>
    /// Loads the whole window with all these functionalities.
    /// </summary>
    private void LoadMainWindow()
    {
        try
        {
            _logger.MethodCalled();

            using var activity = _telemetryProvider.InstrumentationSource.ActivitySource.StartActivity(nameof(LoadMainWindow));

            // Invoke runs the block synchronously on the application's dispatcher thread, so the
            // window and splash are touched from the UI thread whichever thread raised
            // ArticlesRead.
            Current.Dispatcher.Invoke(() =>
            {
                // The stopwatch starts before the sleep, so every recorded splash duration
                // includes that one second.
                var timerStart = Stopwatch.StartNew();

                Thread.Sleep(1000);
                _splashScreen.Hide();

                _mainWindow = new MainWindow(_config, _telemetryProvider, _languageController, _updater, _searchTablePaths, DemoMode);
                _mainWindow.DatabaseSelected += ChangeDatabase;

                // The window's first article search is loaded from the data access that just
                // raised ArticlesRead.
                _mainWindow.LoadArticleSearch(_databaseAccess);
                // LoadMainWindow is swapped for a handler that reuses the existing window. A later
                // ArticlesRead, for example after ChangeDatabase, then refreshes the search
                // instead of building a second window.
                _databaseAccess.ArticlesRead -= LoadMainWindow;
                _databaseAccess.ArticlesRead += () => _mainWindow.LoadArticleSearch(_databaseAccess);

                // This must be set before LoadColoursFromConfig, which returns without doing
                // anything while Current.MainWindow is null.
                Current.MainWindow = _mainWindow;

                LoadColoursFromConfig();

                _splashScreen.Close();

                _splashDuration.Record(timerStart.Elapsed.TotalSeconds);
            });
        }
        catch (Exception ex)
        {
            _logger.UnhandledException(ex, nameof(LoadMainWindow));
            throw;
        }
        finally
        {
            _logger.MethodFinished();
        }
    }

    /// <summary>
    /// Handles the window's DatabaseSelected event. It always switches to single-database access,
    /// even if startup used ComprehensiveSearch.
    /// </summary>
    private void ChangeDatabase(SearchTableLocationInformation searchTableLocationInformation)
    {
        try
        {
            _logger.MethodCalled();

            using var activity = _telemetryProvider.InstrumentationSource.ActivitySource.StartActivity(nameof(ChangeDatabase));

            // The label is saved first, so GetSearchTablePath selects this table at the next start
            // even if reinitializing fails below.
            Settings.Default.LastDatabase = searchTableLocationInformation.DatabaseLabel;
            Settings.Default.Save();

            // The wait cursor is disposed when initialization returns or throws.
            using (new WaitCursor())
            {
                _databaseAccess.InitializeSingleDatabaseAccess(searchTableLocationInformation, _telemetryProvider, _languageController);
            }
        }
        catch (Exception ex)
        {
            // Errors are logged and not rethrown, so a failed switch leaves the application
            // running.
            _logger.UnhandledException(ex, nameof(ChangeDatabase));
        }
        finally
        {
            _logger.MethodFinished();
        }
    }

    /// <summary>
    /// Loads colors specified in the configuration.
    /// </summary>
    private void LoadColoursFromConfig()
    {
        try
        {
            _logger.MethodCalled();

            // There is nothing to attach the brushes to without a main window.
            if (Current.MainWindow == null)
            {
                return;
            }

            // Six resource keys are set on the window itself. A blank configured value leaves its
            // key unset, so lookups fall through to any resource defined higher up.
            AddColorResource(Current.MainWindow, "HoverButtonForeground", _config.HoverButtonForeground);
            AddColorResource(Current.MainWindow, "HoverButtonBackground", _config.HoverButtonBackground);
            AddColorResource(Current.MainWindow, "Background", _config.Background);
            AddColorResource(Current.MainWindow, "HeaderColor", _config.HeaderColor);
            AddColorResource(Current.MainWindow, "Foreground", _config.Foreground);
            AddColorResource(Current.MainWindow, "LinkTextColor", _config.LinkTextColor);
        }
        catch (Exception ex)
        {
            // A colour string the converter cannot parse ends up here. It is rethrown, and
            // LoadMainWindow logs and rethrows it again.
            _logger.UnhandledException(ex, nameof(LoadColoursFromConfig));
            throw;
        }
        finally
        {
            _logger.MethodFinished();
        }
    }

    private static void AddColorResource(Window window, string key, string colorValue)
    {
        if (!string.IsNullOrWhiteSpace(colorValue))
        {
            // ConvertFromString accepts forms such as "#336699" or "Red". Resources.Add throws on
            // a key that already exists, so this runs once per window.
            window.Resources.Add(key, new SolidColorBrush((Color)ColorConverter.ConvertFromString(colorValue)));
        }
    }

    private IDatahubTelemetryProvider SetupDatahubTelemetry(RawConfiguration rawConfig)
    {
        // Errors only are sent to the datahub log. File persistence keeps telemetry under the
        // user's ApplicationData folder until it can be sent.
        var datahubTelemetryConfiguration = new DatahubTelemetryConfiguration
        {
            Application = Landeno.Datahub.Telemetry.Abstractions.Enums.Application.Silver,

            Version = Assembly.GetExecutingAssembly()
                .GetCustomAttribute<AssemblyInformationalVersionAttribute>()?.InformationalVersion
                      ?? string.Empty,

            DatahubLogLevel = Microsoft.Extensions.Logging.LogLevel.Error,
            DeploymentEnvironment = DeploymentEnvironment.Production,
            ApplicationType = ApplicationType.Plugin,
            OtelHost = new Uri("https://datahub.example/otel"),
            OtlpAuthToken = "<OTLP_AUTH_TOKEN>",
            ServiceInstanceId = rawConfig.DcfGuid,

            UseFilePersistence = true,
            OfflineStorageDirectoryPath = Path.Combine(
                Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), @"ExampleVendor\Logs")
        };

        // Every exported signal is tagged with the manufacturer OPK name and the DCF GUID.
        var customAttributesProvider = new CustomAttributesProviderAppLevel();
        customAttributesProvider.SetAttribute("application.opk", rawConfig.ManufacturerOpkName);
        customAttributesProvider.SetAttribute("application.dcf", rawConfig.DcfGuid);

        var trackingModel = new SilverOfflineTrackingModelV1
        {
            StartedAt = DateTime.UtcNow,
            ServiceInstanceId = rawConfig.DcfGuid,
            SessionId = datahubTelemetryConfiguration.SessionId
        };

        var telemetryProvider = new DatahubTelemetryProvider(datahubTelemetryConfiguration,
            customAttributesProvider,
            null,
            null,
            null,
            trackingModel);

        // These three fields are filled here, inside a method called from the constructor, because
        // App_OnStartup and later methods use them without null checks.
        _logger = telemetryProvider.CreateLogger<App>();

        _licenseCheckFailed = telemetryProvider.InstrumentationSource.Meter
            .CreateCounter<long>("application.silver.catalogue.license_check_failed");

        _splashDuration = telemetryProvider.InstrumentationSource.Meter
            .CreateHistogram<double>("application.silver.catalogue.splash_duration", "s");

        var model = (SilverOfflineTrackingModelV1)telemetryProvider.Tracker;
        var ralnerenInstanceId = RalnerenInfoAccess.GetInstanceId();

        // Only one of the two ids is set on the model: the custom id when RalnerenInfoAccess
        // returns null or empty, otherwise the returned id.
        if (string.IsNullOrEmpty(ralnerenInstanceId))
        {
            // A custom id is generated and persisted once, then reused in every later session that
            // has no RalneRen id.
            var customInstanceId = Settings.Default.LastCustomInstanceId ?? $"{Guid.NewGuid()}";

            if (Settings.Default.LastCustomInstanceId == null)
            {
                Settings.Default.LastCustomInstanceId = customInstanceId;
                Settings.Default.Save();
            }

            model.CustomInstanceId = customInstanceId;
        }
        else
        {
            model.RalnerenInstanceId = ralnerenInstanceId;
        }

        // The result may be null when there is nothing to report. It is set before TryTrack so it
        // goes into this first tracked record.
        model.IdentifierSwitch = DetectIdentifierSwitch(model.CustomInstanceId, model.RalnerenInstanceId);

        model.TryTrack();

        return telemetryProvider;
    }

    /// <summary>
    /// Stores the current RalneRen instance id and detects transitions between RalneRen and
    /// custom instance ids. Returns null when there is nothing to report for this session.
    /// </summary>
    internal static IdentifierSwitch? DetectIdentifierSwitch(string? customInstanceId, string? ralnerenInstanceId)
    {
        // Null and empty ids are treated alike. The first-start case and a changed RalneRen id
        // store the id; the other cases return a switch without updating the stored value.
        var lastRalnerenInstanceId = Settings.Default.LastRalnerenInstanceId;
        // Each flag treats null and empty strings as absent, so the four cases below depend on
        // these three values only.
        var hadRalnerenId = !string.IsNullOrEmpty(lastRalnerenInstanceId);
        var hasRalnerenId = !string.IsNullOrEmpty(ralnerenInstanceId);
        var hasCustomId = !string.IsNullOrEmpty(customInstanceId);

        // First start with a RalneRen id: store it as the new current id.
        if (!hadRalnerenId && !hasCustomId && hasRalnerenId)
        {
            Settings.Default.LastRalnerenInstanceId = ralnerenInstanceId;
            Settings.Default.Save();

            return null;
        }

        // A RalneRen id was seen before and the current session has a different one.
        if (hadRalnerenId && hasRalnerenId && lastRalnerenInstanceId != ralnerenInstanceId)
        {
            // Stored, so the switch is reported once and not again in every later session.
            Settings.Default.LastRalnerenInstanceId = ralnerenInstanceId;
            Settings.Default.Save();

            return new IdentifierSwitch(
                ralnerenInstanceId!,
                IdentifierChange.RalnerenToRalneren,
                null,
                lastRalnerenInstanceId);
        }

        // No RalneRen id was seen before, the current session has a custom and a RalneRen id.
        if (!hadRalnerenId && hasCustomId && hasRalnerenId)
        {
            return new IdentifierSwitch(
                ralnerenInstanceId!,
                IdentifierChange.CustomToRalneren,
                customInstanceId,
                null);
        }

        // A RalneRen id was seen before, the current session uses a custom instance id.
        if (hadRalnerenId && hasCustomId && !hasRalnerenId)
        {
            return new IdentifierSwitch(
                lastRalnerenInstanceId!,
                IdentifierChange.RalnerenToCustom,
                customInstanceId,
                null);
        }

        // Everything else reports nothing, for example the same RalneRen id as last session, or a
        // custom id with no RalneRen id ever stored.
        return null;
    }
    #endregion
}
