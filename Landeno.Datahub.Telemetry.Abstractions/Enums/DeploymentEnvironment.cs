namespace Landeno.Datahub.Telemetry.Abstractions.Enums;

/// <summary>
/// Reported lowercased as the resource attribute deployment.environment.
/// </summary>
public enum DeploymentEnvironment
{
    Production
}
