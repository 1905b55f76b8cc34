/*
 * Builds the logging, metrics and tracing pipelines from one configuration and one resource, then
 * creates the instrumentation source and the common meters on its meter, and activates the tracker
 * last with a collector health check. The order matters: the logger factory must exist before the
 * tracker is activated, because it is passed in. The providers and the logger factory are owned
 * here and released in Dispose; the tracker comes from the caller and is not disposed here.
 */
using Landeno.Datahub.Telemetry.Abstractions;
using Landeno.Datahub.Telemetry.Client.Extensions;
using Microsoft.Extensions.Logging;
using OpenTelemetry;
using OpenTelemetry.Logs;
using OpenTelemetry.Metrics;
using OpenTelemetry.Resources;
using OpenTelemetry.Trace;

namespace Landeno.Datahub.Telemetry.Client;

/// <summary>
/// Sets up logging, metrics and tracing towards the datahub's collector and activates the
/// tracking record with a health check of that collector. Disposing flushes what is pending.
/// </summary>
public class DatahubTelemetryProvider : IDatahubTelemetryProvider, IDisposable
{
    /// <summary>
    /// Kept only so Dispose can flush and shut down the pipelines; nothing else reads them.
    /// </summary>
    private readonly MeterProvider _meterProvider;
    private readonly TracerProvider _tracerProvider;

    public DatahubTelemetryProvider(
        DatahubTelemetryConfiguration configuration,
        CustomAttributesProviderAppLevel customAttributes,
        ICollection<Func<IServiceProvider, BaseProcessor<LogRecord>>>? logProcessors,
        Action<MeterProviderBuilder>? metricsInstrumentation,
        Action<TracerProviderBuilder>? tracingInstrumentation,
        ITracker tracker)
    {
        // One resource builder feeds logs, metrics and traces, so all three report the same
        // resource attributes, the custom ones included.
        var resourceBuilder = ResourceBuilder.CreateDefault()
            .Configure(configuration)
            .AddAttributes(customAttributes.Attributes);

        DatahubLoggerFactory = LoggerFactory.Create(builder => builder.SetupLogging(configuration, logProcessors, resourceBuilder));
        _meterProvider = Sdk.CreateMeterProviderBuilder()
            .SetResourceBuilder(resourceBuilder)
            .SetupMetrics(configuration, metricsInstrumentation)
            .Build();
        _tracerProvider = Sdk.CreateTracerProviderBuilder()
            .SetResourceBuilder(resourceBuilder)
            .SetupTracing(configuration, tracingInstrumentation)
            .Build();

        InstrumentationSource = new InstrumentationSource(configuration);
        CommonApplicationMeters = new CommonApplicationMeters(InstrumentationSource.Meter);

        // A desktop client knows no client IP of its own; the collector sees the sender's.
        Tracker = tracker;
        Tracker.ActivateTracker(new OtelCollectorHealthCheck(configuration), DatahubLoggerFactory, configuration, null!);
    }

    public ITracker Tracker { get; }
    public InstrumentationSource InstrumentationSource { get; }
    public CommonApplicationMeters CommonApplicationMeters { get; }
    public ILoggerFactory DatahubLoggerFactory { get; }

    public ILogger<T> CreateLogger<T>() => DatahubLoggerFactory.CreateLogger<T>();

    public void Dispose()
    {
        // Tracing first, then metrics, then the logger factory; each Dispose lets its pipeline
        // flush what it still holds.
        _tracerProvider.Dispose();
        _meterProvider.Dispose();
        DatahubLoggerFactory.Dispose();
        GC.SuppressFinalize(this);
    }
}
