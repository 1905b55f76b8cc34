using Landeno.Datahub.Telemetry.Abstractions.Enums;
using Microsoft.Extensions.Logging;

namespace Landeno.Datahub.Telemetry.Abstractions;

/// <summary>
/// Settings of one application's telemetry. The endpoint, storage directory and instrument names
/// are derived from the values the application sets.
/// </summary>
public class DatahubTelemetryConfiguration
{
    public Application Application { get; set; }
    public string? Version { get; set; }
    public LogLevel DatahubLogLevel { get; set; } = LogLevel.Information;
    public DeploymentEnvironment DeploymentEnvironment { get; set; }
    public ApplicationType ApplicationType { get; set; }

    /// <summary>
    /// The collector's address; all signals are exported to it.
    /// </summary>
    public Uri OtelHost { get; set; } = new("http://localhost:4317");
    public Uri OtlpEndpoint => OtelHost;
    public string? OtlpAuthToken { get; set; }
    public string? ServiceInstanceId { get; set; }

    /// <summary>
    /// One value per configuration, so the tracking record and the resource share it before any
    /// provider exists.
    /// </summary>
    public string SessionId { get; } = Guid.NewGuid().ToString();

    public bool UseFilePersistence { get; set; }
    public string OfflineStorageDirectoryPath { get; set; } = "";
    public DirectoryInfo? OfflineStorageDirectory =>
        string.IsNullOrWhiteSpace(OfflineStorageDirectoryPath) ? null : new DirectoryInfo(OfflineStorageDirectoryPath);

    public string MeterName => $"Landeno.Datahub.{Application}";
    public string ActivitySourceName => $"Landeno.Datahub.{Application}";

    /// <summary>
    /// Levels per log category that override DatahubLogLevel.
    /// </summary>
    public Dictionary<string, LogLevel> SpecificLogLevels { get; } = [];
}
