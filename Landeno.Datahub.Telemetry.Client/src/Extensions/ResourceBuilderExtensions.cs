/*
 * Adds service identity and environment attributes from the configuration to an OpenTelemetry
 * resource builder and returns the builder for chaining.
 */
using Landeno.Datahub.Telemetry.Abstractions;
using OpenTelemetry.Resources;
using System.Runtime.CompilerServices;

namespace Landeno.Datahub.Telemetry.Client.Extensions;

public static class ResourceBuilderExtensions
{
    public static ResourceBuilder Configure(this ResourceBuilder resource, DatahubTelemetryConfiguration configuration, [CallerMemberName] string memberName = "")
    {
        // The environment enum is lowercased, so a value named Production becomes "production".
        // AddService below also receives the instance id and version, falling back to an empty
        // string when Version is null, while this list passes Version unchanged.
        List<KeyValuePair<string, object>> attributes =
        [
            new("service.instance.id", configuration.ServiceInstanceId),
            new("session.id", configuration.SessionId),       
            new("deployment.environment", configuration.DeploymentEnvironment.ToString().ToLowerInvariant()),             
            new("service.version", configuration.Version)
        ];

        // Configure the resource builder with all attributes
        resource
            .AddService(
                serviceName: configuration.Application.ToString(),
                serviceVersion: configuration.Version ?? "",
                serviceInstanceId: configuration.ServiceInstanceId)
            .AddAttributes(attributes);

        Console.WriteLine($"{DateTime.UtcNow}: Resource builder setup complete in {memberName}");

        return resource;
    }
}
