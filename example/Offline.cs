/*
 * Reads and localises the offline catalogue's configuration XML, printing its raw and localised
 * fields. It also lists the search tables under a plug-in folder, each with the luminaire count of
 * the catalogue file beside it.
 */
using Landeno.Datahub.Telemetry.Abstractions;
using Landeno.PlugIns.Backend.Configuration;
using Landeno.PlugIns.Backend.PathFinding;
using Microsoft.Extensions.Logging.Abstractions;

// The back end of the offline catalogue (010), as App's start uses it.
static class OfflineCommands
{
    /// <summary>
    /// Both arguments are optional. Without the second, the XML comes from the default resource
    /// path, relative to the working directory. Without the first, the language is the first of the
    /// raw configuration's supported languages.
    /// </summary>
    [Command("offline-config", "[lcid] [configuration.xml]  read and localise 010's configuration")]
    static void Config(string[] args)
    {
        var reader = new ConfigurationReader();
        var raw = reader.ReadConfiguration(File.ReadAllText(args.ElementAtOrDefault(1) ?? "Landeno.PlugIns.Standard.Offline/src/Resources/Configuration.xml"));
        // int.Parse throws on a non-numeric id; a numeric one such as 1031 is passed on unchanged.
        var languageId = args.Length > 0 ? int.Parse(args[0]) : raw.SupportedLanguages[0];
        var config = reader.LocalizeConfiguration(raw, languageId);
        Console.WriteLine($"opk {raw.ManufacturerOpkName}, dcf {raw.DcfGuid}, languages {string.Join(" ", raw.SupportedLanguages)}");
        Console.WriteLine($"comprehensive search {config.ComprehensiveSearch}, manufacturer info from '{config.DatabaseForManufacturerInfo}', countries '{string.Join(" ", config.AllowedCountries)}'");
        Console.WriteLine($"language {languageId}: '{config.Title}' / '{config.LicenseInvalidMessage}' / '{config.CountryNotAllowedMessage}'");
        Console.WriteLine($"colours {config.HoverButtonForeground} {config.HoverButtonBackground} {config.Background} {config.HeaderColor} {config.Foreground} {config.LinkTextColor}");
    }

    [Command("offline-catalogues", "plugin-folder [lcid]  search tables found and the luminaires beside each")]
    static void Catalogues(string[] args)
    {
        var locator = new SearchTableLocator(NullLoggerFactory.Instance, new InstrumentationSource(new DatahubTelemetryConfiguration()));
        // args[0] is required; the language id defaults to 1033.
        foreach (var searchTable in locator.GetSearchTablePaths(args[0], args.Length > 1 ? int.Parse(args[1]) : 1033))
        {
            // As App.DatabaseHasArticles: the catalogue beside the search table, its luminaire rows;
            // an unreadable one is left out.
            var dba = new Structure.DBA(Path.Combine(Path.GetDirectoryName(searchTable.SearchTablePath)!, "Catalogue.dxb"));
            dba.OpenDBConnection();
            string luminaires;
            try
            {
                luminaires = $"{dba.GetLuminaireTable().Rows.Count} luminaires";
            }
            catch (Exception e)
            {
                luminaires = $"unreadable, left out ({e.Message})";
            }
            finally
            {
                // Closing in finally releases the catalogue even when reading its luminaire table
                // fails, so the loop moves on to the next search table with nothing left open.
                dba.CloseDBConnection();
            }
            Console.WriteLine($"'{searchTable.DatabaseLabel}' {searchTable.SearchTablePath}: {luminaires}");
        }
    }
}
