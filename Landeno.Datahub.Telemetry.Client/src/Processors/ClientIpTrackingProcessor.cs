using Landeno.Datahub.Telemetry.Abstractions;
using OpenTelemetry;
using OpenTelemetry.Logs;

namespace Landeno.Datahub.Telemetry.Client.Processors;

/// <summary>
/// Adds the client's IP address to each log record as the attribute client.address. Registered
/// before the exporter, so the exported record carries it.
/// </summary>
public class ClientIpTrackingProcessor(IClientIpAccessor clientIpAccessor) : BaseProcessor<LogRecord>
{
    public override void OnEnd(LogRecord data)
    {
        var clientIp = clientIpAccessor.GetClientIp();
        if (!string.IsNullOrEmpty(clientIp))
        {
            data.Attributes = [.. data.Attributes ?? [], new("client.address", clientIp)];
        }
        base.OnEnd(data);
    }
}
