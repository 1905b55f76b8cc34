/*
 * Exposes what a datahub telemetry setup hands out: tracker, instrumentation source, common meters
 * and a logger factory.
 */
using Microsoft.Extensions.Logging;

namespace Landeno.Datahub.Telemetry.Abstractions;

public interface IDatahubTelemetryProvider
{
    ITracker Tracker { get; }
    InstrumentationSource InstrumentationSource { get; }
    CommonApplicationMeters CommonApplicationMeters { get; }
    ILoggerFactory DatahubLoggerFactory { get; }
}
