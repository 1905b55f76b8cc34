using Microsoft.Extensions.Logging;

namespace Landeno.Infrastructure.Logging;

/// <summary>The logger the photometry export writes to.</summary>
public interface ILogger
{
    void Warn(Exception exception, string message);
}

/// <summary>Makes a logger named after the class that writes to it.</summary>
public interface ILoggerFactory
{
    ILogger CreateForType<T>();
}

/// <summary>Hands the loggers of a Microsoft.Extensions.Logging factory to the photometry export.</summary>
public class MicrosoftLoggerFactory(Microsoft.Extensions.Logging.ILoggerFactory factory) : ILoggerFactory
{
    public ILogger CreateForType<T>() => new MicrosoftLogger(factory.CreateLogger<T>());
}

/// <summary>Writes to a Microsoft.Extensions.Logging logger.</summary>
internal sealed class MicrosoftLogger(Microsoft.Extensions.Logging.ILogger logger) : ILogger
{
    public void Warn(Exception exception, string message) => logger.LogWarning(exception, "{Message}", message);
}
