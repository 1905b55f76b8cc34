namespace Landeno.Datahub.Telemetry.Abstractions.Exceptions;

/// <summary>
/// Thrown when the telemetry set-up fails; the message holds what was printed to the console.
/// </summary>
public class DatahubTelemetryInitialisationException(string message, Exception innerException)
    : Exception(message, innerException);
