namespace Landeno.Datahub.Telemetry.Abstractions.Enums;

/// <summary>
/// The application that reports; its name becomes the service name of the telemetry resource.
/// </summary>
public enum Application
{
    Silver
}
