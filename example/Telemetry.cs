/*
 * Each command wires a telemetry provider to a local collector object, drives it and reports what
 * arrived. Setup sends a log, a metric and a span and matches marker strings in each export. Fatal
 * shows how a start-up error and validation results become the initialisation exception. Track
 * persists a usage record to a folder and sends it. The last command prints lookups that need no
 * collector.
 */
using System.ComponentModel.DataAnnotations;
using System.Text;
using System.Text.RegularExpressions;
using Landeno.Datahub.Telemetry.Abstractions;
using Landeno.Datahub.Telemetry.Abstractions.Exceptions;
using Landeno.Datahub.Telemetry.Client;
using Landeno.Datahub.Telemetry.Client.Extensions;
using Landeno.Datahub.Telemetry.Tracking;
using Microsoft.Extensions.Logging;
using Stubs;

// Telemetry (007, 008) against a collector stand-in started on 127.0.0.1 for each command.
static class TelemetryCommands
{
    /// <summary>
    /// A tracker record with a catalogue name and a fixed 2 x 2 intensity grid; the track command
    /// finds its sent text by the leading "Catalogue" property.
    /// </summary>
    sealed class CatalogueUsage : Tracker
    {
        public string? Catalogue { get; set; }
        public double[,] Intensities { get; set; } = new double[,] { { 100, 80.5 }, { 60, 0 } };
    }

    /// <summary>
    /// File persistence is on only when a folder is given. The Chatty category is set to Error
    /// while the rest log from Information, which the setup command's chatty warning tests, and
    /// application.opk is one of the markers setup looks for.
    /// </summary>
    static DatahubTelemetryProvider Provider(OtelCollector collector, ITracker tracker, string folder = "", string token = "example-token")
    {
        var configuration = new DatahubTelemetryConfiguration
        {
            Version = "1.0", ServiceInstanceId = "example-instance", OtelHost = collector.Address, OtlpAuthToken = token,
            DatahubLogLevel = LogLevel.Information, SpecificLogLevels = { ["Chatty"] = LogLevel.Error },
            UseFilePersistence = folder != "", OfflineStorageDirectoryPath = folder
        };
        var attributes = new CustomAttributesProviderAppLevel();
        attributes.SetAttribute("application.opk", "EXAMPLE-OPK");
        Console.WriteLine($"collector stand-in at {collector.Address}, session {configuration.SessionId}");
        return new DatahubTelemetryProvider(configuration, attributes, null, null, null, tracker);
    }

    [Command("telemetry-setup", "[token]  log, metric and span to the collector stand-in")]
    static void Setup(string[] args)
    {
        using var collector = new OtelCollector();
        // Exports are read only after the provider has been disposed.
        using (var provider = Provider(collector, new CatalogueUsage(), token: args.FirstOrDefault() ?? "example-token"))
        {
            provider.CreateLogger<CatalogueUsage>().LogInformation("catalogue opened");
            provider.DatahubLoggerFactory.CreateLogger("Chatty").LogWarning("chatty warning");
            provider.CommonApplicationMeters.Started.Add(1);
            // StartActivity returns null when nothing listens to the source, hence the ?.;
            // disposing ends the span at once.
            provider.InstrumentationSource.ActivitySource.StartActivity("open-catalogue")?.Dispose();
        }
        string[] markers = ["catalogue opened", "chatty warning", "application.started", "open-catalogue", "example-instance", "EXAMPLE-OPK", "production"];
        foreach (var export in collector.Exports)
        {
            var found = markers.Where(m => collector.With(m).Contains(export));
            Console.WriteLine($"POST {export.Path} [{export.Authorization}] {export.Body.Length} bytes: {string.Join(", ", found)}");
        }
    }

    [Command("telemetry-fatal", "[--test] message [validation errors...]")]
    static void Fatal(string[] args)
    {
        var isTest = args.FirstOrDefault() == "--test";
        // --test counts only as the first argument. Once it is stripped, the next argument is the
        // message and the rest become validation results, so "--test boom a b" gives message boom
        // with two results.
        args = isTest ? args[1..] : args;
        try
        {
            // In test mode the call may return instead of throwing; any exception other than the
            // initialisation exception is not caught.
            new InvalidOperationException(args.FirstOrDefault() ?? "set-up failed")
                .TerminatingException(args.Skip(1).Select(v => new ValidationResult(v)).ToList(), isTest);
            Console.WriteLine("returned (test mode)");
        }
        catch (DatahubTelemetryInitialisationException ex)
        {
            Console.WriteLine($"thrown {ex.GetType().Name}, inner {ex.InnerException?.GetType().Name}:\n{ex.Message}");
        }
    }

    [Command("telemetry-track", "folder healthy|down [catalogue]  track a record, persist, send")]
    static void Track(string[] args)
    {
        using var collector = new OtelCollector { Healthy = args[1] == "healthy" };
        var usage = new CatalogueUsage { Catalogue = args.ElementAtOrDefault(2) ?? "Indoor", StartedAt = DateTime.UtcNow };
        using (Provider(collector, usage, Path.GetFullPath(args[0])))
        {
            // The activation sends records of earlier runs in the background first.
            Thread.Sleep(500);
            Console.WriteLine($"tracked: {usage.TryTrack()}, in folder: {string.Join(", ", Directory.GetFiles(args[0]).Select(Path.GetFileName))}");
            // .Result blocks until the send task completes; the folder count after it shows how
            // many files remain.
            Console.WriteLine($"sent: {usage.TrySend().Result}, left in folder: {Directory.GetFiles(args[0]).Length}");
            usage.Dispose();
        }
        // The lazy .*? ends each match at the first closing brace after "Catalogue", and Distinct
        // prints a record received in several exports only once.
        var records = collector.With("trackingMessageType")
            .SelectMany(e => Regex.Matches(Encoding.UTF8.GetString(e.Body), "\\{\"Catalogue\".*?\\}").Select(m => m.Value)).Distinct();
        foreach (var record in records) Console.WriteLine($"collector got tracking record {record}");
    }

    [Command("telemetry-os", "  operating system and host-program information")]
    static void OperatingSystemInfo(string[] args)
    {
        Console.WriteLine($"operating system: {OperatingSystemInfoAccess.GetUserOperatingSystem()}");
        Console.WriteLine($"host version '{RalnerenInfoAccess.GetEvoVersion()}', directory '{RalnerenInfoAccess.GetEvoDirectory()}', sector {RalnerenInfoAccess.GetUserSector()}");
        Console.WriteLine($"instance id '{RalnerenInfoAccess.GetInstanceId()}', user id '{RalnerenInfoAccess.GetUserId()}'");
        Console.WriteLine($"login cache {RalnerenInfoAccess.LoginCacheXmlPath()}: user '{RalnerenInfoAccess.GetLdapUserId()}', token '{RalnerenInfoAccess.GetRalnerenToken()}'");
    }
}
