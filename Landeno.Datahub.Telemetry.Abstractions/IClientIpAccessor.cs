namespace Landeno.Datahub.Telemetry.Abstractions;

/// <summary>
/// Supplies the client's IP address that tracking log records carry.
/// </summary>
public interface IClientIpAccessor
{
    string? GetClientIp();
}
