using Microsoft.Extensions.Diagnostics.HealthChecks;
using Microsoft.Extensions.Logging;

namespace Landeno.Datahub.Telemetry.Abstractions;

/// <summary>
/// A tracking record that the telemetry provider activates; lives here because the provider
/// cannot refer to the tracking assembly, which refers to the client.
/// </summary>
public interface ITracker
{
    DateTime? StartedAt { get; }

    void ActivateTracker(IHealthCheck otelCollectorHealthCheck, ILoggerFactory loggerFactory, DatahubTelemetryConfiguration configuration, IClientIpAccessor clientIpAccessor);
}
