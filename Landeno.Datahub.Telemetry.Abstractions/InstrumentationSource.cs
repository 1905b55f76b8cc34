using System.Diagnostics;
using System.Diagnostics.Metrics;

namespace Landeno.Datahub.Telemetry.Abstractions;

/// <summary>
/// The application's activity source and meter, named as the configuration names them so that
/// the tracer and meter providers export them.
/// </summary>
public class InstrumentationSource(DatahubTelemetryConfiguration configuration)
{
    public ActivitySource ActivitySource { get; } = new(configuration.ActivitySourceName, configuration.Version);
    public Meter Meter { get; } = new(configuration.MeterName, configuration.Version);
}
