/*
 * Configures a tracer provider to record spans from the configured activity source, lets the
 * caller add instrumentation, and exports over OTLP with an optional bearer header.
 */
using Landeno.Datahub.Telemetry.Abstractions;
using OpenTelemetry;
using OpenTelemetry.Exporter;
using OpenTelemetry.Trace;

namespace Landeno.Datahub.Telemetry.Client.Extensions
{
    public static class TracerProviderBuilderExtensions
    {
        public static TracerProviderBuilder SetupTracing(this TracerProviderBuilder builder, DatahubTelemetryConfiguration configuration, Action<TracerProviderBuilder>? tracingInstrumentation = null)
        {
            // AlwaysOnSampler samples every span from the added sources, so sampling drops none of
            // them.
            builder.AddSource(configuration.ActivitySourceName)
                   .SetSampler(new AlwaysOnSampler());

            // Allow custom instrumentation
            tracingInstrumentation?.Invoke(builder);

            // The caller's instrumentation has already run, so any sources it added share this
            // exporter.
            builder.AddOtlpExporter(otlpOptions =>
            {
                otlpOptions.Endpoint = configuration.OtlpEndpoint;
                otlpOptions.UserAgentProductIdentifier = configuration.ServiceInstanceId;
                if (!string.IsNullOrEmpty(configuration.OtlpAuthToken))
                {
                    otlpOptions.Headers = $"Authorization=Bearer {configuration.OtlpAuthToken}";
                }
            });

            Console.WriteLine($"{DateTime.UtcNow}: Tracing setup complete");
            // Returns the same builder for chaining.
            return builder;            
        }      
    }      
}
