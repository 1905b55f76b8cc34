/*
 * Tests telemetry provider setup against an in-process OtelCollector stub. Each test points a
 * configuration at the stub, builds a DatahubTelemetryProvider, emits telemetry, and asserts only
 * after the using block has disposed the provider, checking the exports the collector received.
 * The Provider helper fills in the token, instance id and an application-level attribute that
 * exports are expected to carry. A third test checks that TerminatingException prints to the
 * console and then either throws or, in test mode, returns.
 */
using System.ComponentModel.DataAnnotations;
using Landeno.Datahub.Telemetry.Abstractions;
using Landeno.Datahub.Telemetry.Abstractions.Exceptions;
using Landeno.Datahub.Telemetry.Client;
using Landeno.Datahub.Telemetry.Client.Extensions;
using Landeno.Datahub.Telemetry.Tracking;
using Microsoft.Extensions.Logging;
using Stubs;

namespace Program.Tests;

public class TelemetrySetupTests
{
    /// <summary>
    /// A tracker with no members of its own; the provider constructor takes one as its last
    /// argument.
    /// </summary>
    private sealed class Session : Tracker;

    /// <summary>
    /// Version is set only when the caller left it null, so a test's own version survives; the
    /// other fields are overwritten on every call.
    /// </summary>
    private static DatahubTelemetryProvider Provider(OtelCollector collector, DatahubTelemetryConfiguration configuration)
    {
        configuration.OtelHost = collector.Address;
        configuration.Version ??= "1.0";
        configuration.OtlpAuthToken = "secret";
        configuration.ServiceInstanceId = "instance-7";
        var attributes = new CustomAttributesProviderAppLevel();
        attributes.SetAttribute("application.opk", "opk-42");
        return new DatahubTelemetryProvider(configuration, attributes, null, null, null, new Session());
    }

    [Fact]
    public void SetupSendsLogMetricAndSpanWithResourceAndBearer()
    {
        using var collector = new OtelCollector();
        var configuration = new DatahubTelemetryConfiguration { Version = "3.1" };
        using (var provider = Provider(collector, configuration))
        {
            // Each signal is sent once with a distinct marker that collector.With can find: a
            // warning log, one count on the Started meter (exported as application.started), and a
            // span ended at once by Dispose.
            provider.CreateLogger<TelemetrySetupTests>().LogWarning("log-reached");
            provider.CommonApplicationMeters.Started.Add(1);
            provider.InstrumentationSource.ActivitySource.StartActivity("span-reached")!.Dispose();
        }

        Assert.Single(collector.With("log-reached"));
        Assert.Single(collector.With("application.started"));
        Assert.Single(collector.With("span-reached"));
        // Every export, whatever its signal, carries the configured token as a Bearer header and
        // the resource values: the session id from the configuration, the instance id, the
        // application attribute and a production value that the test does not set.
        Assert.All(collector.Exports, e =>
        {
            Assert.Equal("Bearer secret", e.Authorization);
            Assert.Contains(e, collector.With(configuration.SessionId));
            Assert.Contains(e, collector.With("instance-7"));
            Assert.Contains(e, collector.With("opk-42"));
            Assert.Contains(e, collector.With("production"));
        });
    }

    [Fact]
    public void SpecificLogLevelsOverrideTheDatahubLevel()
    {
        using var collector = new OtelCollector();
        // Warning is the general level, and the per-category entries override it in both
        // directions: Debug for Verbose and Error for Quiet.
        var configuration = new DatahubTelemetryConfiguration
        {
            DatahubLogLevel = LogLevel.Warning,
            SpecificLogLevels = { ["Verbose"] = LogLevel.Debug, ["Quiet"] = LogLevel.Error }
        };
        using (var provider = Provider(collector, configuration))
        {
            provider.DatahubLoggerFactory.CreateLogger("Verbose").LogDebug("verbose-debug");
            provider.DatahubLoggerFactory.CreateLogger("Quiet").LogWarning("quiet-warning");
            provider.DatahubLoggerFactory.CreateLogger("Other").LogInformation("other-information");
            provider.DatahubLoggerFactory.CreateLogger("Other").LogWarning("other-warning");
        }

        // Verbose's debug passes its lowered level and Quiet's warning falls below Error; Other
        // follows Warning, so only its warning is exported.
        Assert.Single(collector.With("verbose-debug"));
        Assert.Single(collector.With("other-warning"));
        Assert.Empty(collector.With("quiet-warning"));
        Assert.Empty(collector.With("other-information"));
    }

    [Fact]
    public void TerminatingExceptionPrintsAndThrowsOrReturnsInTestMode()
    {
        var error = new InvalidOperationException("collector refused");
        ValidationResult[] results = [new("database not reachable")];
        // Console output is captured to check the printed text, and the original writer is
        // restored in finally even when an assertion fails.
        var output = new StringWriter();
        var console = Console.Out;
        Console.SetOut(output);
        try
        {
            // With isTest true the call returns after printing. Without it, the call throws an
            // initialisation exception that wraps the original error and lists the validation
            // messages.
            error.TerminatingException(results, isTest: true);
            var thrown = Assert.Throws<DatahubTelemetryInitialisationException>(() => error.TerminatingException(results));
            Assert.Same(error, thrown.InnerException);
            Assert.Contains("Validation error: database not reachable", thrown.Message);
        }
        finally
        {
            Console.SetOut(console);
        }
        // Both calls wrote to the captured output, which must hold the general message and the
        // inner error's text.
        Assert.Contains("An error occurred during telemetry setup.", output.ToString());
        Assert.Contains("collector refused", output.ToString());
    }
}
