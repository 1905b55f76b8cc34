using System.Windows;
using System.Windows.Controls;
using Landeno.Datahub.Telemetry.Abstractions;
using Landeno.PlugIns.Backend.Configuration;
using Landeno.PlugIns.Models;
using Landeno.PlugIns.Standard.Offline.Controller;
using Landeno.PlugIns.Standard.Offline.DataAccess;
using Landeno.PlugIns.Standard.Offline.Updater;
using Microsoft.Extensions.Logging;

namespace Landeno.PlugIns.Standard.Offline.View;

/// <summary>
/// Lists the luminaires of the opened catalogues and offers the other catalogues. The colours come
/// from brushes App adds to the window's resources after building it (Background, Foreground,
/// HeaderColor, ...), so they are taken as dynamic resources and not defined here.
/// </summary>
public class MainWindow : Window
{
    private readonly ILogger _logger;
    private readonly ComboBox _catalogues = new() { DisplayMemberPath = nameof(SearchTableLocationInformation.DatabaseLabel), MinWidth = 240, Margin = new Thickness(8) };
    private readonly DataGrid _luminaires = new() { IsReadOnly = true, AutoGenerateColumns = true };
    private readonly TextBlock _status = new() { Margin = new Thickness(8) };
    private SearchTableLocationInformation? _shownDatabase;

    /// <summary>Raised when the user picks another catalogue.</summary>
    public event Action<SearchTableLocationInformation>? DatabaseSelected;

    public MainWindow(LocalizedConfiguration configuration, IDatahubTelemetryProvider telemetryProvider, LanguageController languageController,
        PlugInUpdater updater, List<SearchTableLocationInformation> databases, bool demoMode)
    {
        _logger = telemetryProvider.DatahubLoggerFactory.CreateLogger<MainWindow>();
        Title = demoMode ? $"{configuration.Title} (Demo)" : configuration.Title;
        Width = 900;
        Height = 600;
        SetResourceReference(BackgroundProperty, "Background");
        SetResourceReference(ForegroundProperty, "Foreground");

        _catalogues.ItemsSource = databases;
        _catalogues.SelectionChanged += (_, _) =>
        {
            // Showing a catalogue selects it too; only the user's choice of another one is passed on.
            if (_catalogues.SelectedItem is SearchTableLocationInformation database && database != _shownDatabase)
            {
                _logger.LogInformation("Catalogue {DatabaseLabel} selected", database.DatabaseLabel);
                DatabaseSelected?.Invoke(database);
            }
        };

        var header = new DockPanel();
        header.SetResourceReference(Panel.BackgroundProperty, "HeaderColor");
        header.Children.Add(_catalogues);
        var root = new DockPanel();
        DockPanel.SetDock(header, Dock.Top);
        DockPanel.SetDock(_status, Dock.Bottom);
        root.Children.Add(header);
        root.Children.Add(_status);
        root.Children.Add(_luminaires);
        Content = root;
    }

    /// <summary>Shows the luminaires DatabaseAccess read last; it may be called from its worker thread.</summary>
    public void LoadArticleSearch(DatabaseAccess databaseAccess) => Dispatcher.Invoke(() =>
    {
        _shownDatabase = databaseAccess.CurrentDatabase;
        _catalogues.SelectedItem = _shownDatabase;
        _luminaires.ItemsSource = databaseAccess.Luminaires.DefaultView;
        _status.Text = $"{databaseAccess.Luminaires.Rows.Count}";
        // App never shows the window itself.
        if (!IsVisible)
        {
            Show();
        }
    });
}
