/*
 * Configures a meter provider to collect the configured meter, lets the caller add
 * instrumentation, and exports over OTLP with an optional bearer header.
 */
using Landeno.Datahub.Telemetry.Abstractions;
using OpenTelemetry;
using OpenTelemetry.Exporter;
using OpenTelemetry.Metrics;

namespace Landeno.Datahub.Telemetry.Client.Extensions
{
    public static class MeterProviderBuilderExtensions
    {
        /// <summary>
        /// The trace-based exemplar filter keeps exemplars only for measurements taken inside a
        /// sampled trace. The caller's callback runs after the meter is added and before the
        /// exporter is attached.
        /// </summary>
        public static MeterProviderBuilder SetupMetrics(this MeterProviderBuilder builder, DatahubTelemetryConfiguration configuration, Action<MeterProviderBuilder>? metricsInstrumentation = null)
        {
            // Add meter
            builder.AddMeter(configuration.MeterName)
                .SetExemplarFilter(ExemplarFilterType.TraceBased);

            // Allow custom instrumentation
            metricsInstrumentation?.Invoke(builder);

            // Add exporter
            builder.AddOtlpExporter((otlpOptions, metricReaderOptions) =>
            {
                otlpOptions.Endpoint = configuration.OtlpEndpoint;
                otlpOptions.UserAgentProductIdentifier = configuration.ServiceInstanceId;
                if (!string.IsNullOrEmpty(configuration.OtlpAuthToken))
                {
                    otlpOptions.Headers = $"Authorization=Bearer {configuration.OtlpAuthToken}";
                }
                // Metrics are pushed every 5000 ms, that is, every five seconds.
                metricReaderOptions.PeriodicExportingMetricReaderOptions.ExportIntervalMilliseconds = 5000;
            });

            Console.WriteLine($"{DateTime.UtcNow}: Metrics setup complete");

            // Returns the same builder so calls can be chained.
            return builder;                
        }         
    }       
}
