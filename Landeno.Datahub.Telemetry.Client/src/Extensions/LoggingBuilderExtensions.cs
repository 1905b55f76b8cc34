/*
 * Registers an OpenTelemetry logging provider that exports log records over OTLP to the configured
 * endpoint, adding a bearer Authorization header when a token is set. SetupLogging takes caller
 * processor factories, an optional resource and configured level filters. SetupTrackingLogging
 * needs a resource, can add a client IP processor and uses a fixed minimum level.
 */
using Landeno.Datahub.Telemetry.Abstractions;
using Microsoft.Extensions.Logging;
using OpenTelemetry;
using OpenTelemetry.Exporter;
using OpenTelemetry.Logs;
using OpenTelemetry.Resources;
using System.Runtime.CompilerServices;

namespace Landeno.Datahub.Telemetry.Client.Extensions;

public static class LoggingBuilderExtensions
{
    /// <summary>
    /// The compiler fills memberName with the calling member's name, and it is used only in the
    /// console message at the end.
    /// </summary>
    public static void SetupLogging(
        this ILoggingBuilder builder,
        DatahubTelemetryConfiguration configuration,
        ICollection<Func<IServiceProvider, BaseProcessor<LogRecord>>>? logProcessors = null,
        ResourceBuilder? resourceBuilder = null,
        [CallerMemberName] string memberName = "")
    {
        // OpenTelemetry logging setup
        builder.AddOpenTelemetry(logging =>
        {
            // When this is null, no resource is set here, so the provider keeps its default
            // resource.
            if (resourceBuilder is not null) logging.SetResourceBuilder(resourceBuilder);

            logging.IncludeFormattedMessage = true;
            logging.IncludeScopes = true;

            // Add custom processors
            if (logProcessors is not null)
            {
                foreach (var processor in logProcessors)
                {
                    // Each factory receives the service provider. Processors are added in
                    // collection order and before the OTLP exporter, so they handle each record
                    // ahead of export.
                    logging.AddProcessor(processor);
                }
            }

            logging.AddOtlpExporter(otlpOptions =>
            {
                otlpOptions.Endpoint = configuration.OtlpEndpoint;                           
                otlpOptions.UserAgentProductIdentifier = configuration.ServiceInstanceId;
                // The header is set only when a token exists, so an empty or null token sends no
                // Authorization header.
                if (!string.IsNullOrEmpty(configuration.OtlpAuthToken))
                {
                    otlpOptions.Headers = $"Authorization=Bearer {configuration.OtlpAuthToken}";
                }               
            });
        });

        // Filter - Level
        builder.SetMinimumLevel(configuration.DatahubLogLevel);

        // Category filters override the global minimum for matching categories and apply to every
        // logging provider, not only OpenTelemetry. For example, a "Microsoft" entry of Warning
        // drops Information records from Microsoft.* categories while other categories follow
        // DatahubLogLevel.
        foreach (KeyValuePair<string, LogLevel> level in configuration.SpecificLogLevels)
        {
            builder.AddFilter(level.Key, level.Value);
        }           
        Console.WriteLine($"{DateTime.UtcNow}: Logging setup complete in {memberName}");
    }


    /// <summary>
    /// Sets up logging specifically for tracking purposes with client IP information
    /// </summary>
    /// <param name="builder">The logging builder</param>
    /// <param name="configuration">Telemetry configuration</param>
    /// <param name="resourceBuilder">The resource builder</param>
    /// <param name="clientIpAccessor">Optional accessor for client IP information</param>
    public static void SetupTrackingLogging(
        this ILoggingBuilder builder,
        DatahubTelemetryConfiguration configuration,
        ResourceBuilder resourceBuilder,
        IClientIpAccessor clientIpAccessor = null)
    {
        // OpenTelemetry logging setup
        builder.AddOpenTelemetry(logging =>
        {
            logging.SetResourceBuilder(resourceBuilder);
            logging.IncludeFormattedMessage = true;
            logging.IncludeScopes = true;

            // Add client IP tracking processor if accessor is provided
            if (clientIpAccessor != null)
            {
                // The processor is added before the exporter, so it sees each record before the
                // record is exported.
                logging.AddProcessor(new Processors.ClientIpTrackingProcessor(clientIpAccessor));
            }
          
            logging.AddOtlpExporter(otlpOptions =>
            {
                otlpOptions.Endpoint = configuration.OtlpEndpoint;
                otlpOptions.UserAgentProductIdentifier = configuration.ServiceInstanceId;
                if (!string.IsNullOrEmpty(configuration.OtlpAuthToken))
                {
                    otlpOptions.Headers = $"Authorization=Bearer {configuration.OtlpAuthToken}";
                }
            });           
        });

        // Filter - Level
        builder.SetMinimumLevel(LogLevel.Information);        
        // Unlike SetupLogging, the minimum level above ignores configuration.DatahubLogLevel, and
        // no SpecificLogLevels filters are applied.
        Console.WriteLine($"{DateTime.UtcNow}: TrackingLogging setup complete");
    }
}
