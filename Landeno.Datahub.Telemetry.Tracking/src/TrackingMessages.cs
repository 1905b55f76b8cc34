/*
 * Source-generated logging extension that writes a tracking JSON string at Information level as
 * the whole message.
 */
using Microsoft.Extensions.Logging;

namespace Landeno.Datahub.Telemetry.Tracking;

public static partial class TrackingMessages
{
    [LoggerMessage(LogLevel.Information, "{TrackingMessage}")]
    public static partial void TrackingMessage(this ILogger logger, string trackingMessage, string trackingMessageType = "");
}
