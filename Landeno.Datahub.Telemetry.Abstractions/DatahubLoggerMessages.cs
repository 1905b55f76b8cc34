using System.Runtime.CompilerServices;
using Microsoft.Extensions.Logging;

namespace Landeno.Datahub.Telemetry.Abstractions;

/// <summary>
/// Log messages shared by the telemetry users; the compiler fills in the calling member.
/// </summary>
public static partial class DatahubLoggerMessages
{
    [LoggerMessage(LogLevel.Error, "Unhandled exception in {MemberName}")]
    public static partial void UnhandledException(this ILogger logger, Exception exception, [CallerMemberName] string memberName = "");

    [LoggerMessage(LogLevel.Debug, "{MemberName} called")]
    public static partial void MethodCalled(this ILogger logger, [CallerMemberName] string memberName = "");

    [LoggerMessage(LogLevel.Debug, "{MemberName} finished")]
    public static partial void MethodFinished(this ILogger logger, [CallerMemberName] string memberName = "");
}
