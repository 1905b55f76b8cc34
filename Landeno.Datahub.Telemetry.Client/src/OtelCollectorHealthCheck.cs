using Landeno.Datahub.Telemetry.Abstractions;
using Microsoft.Extensions.Diagnostics.HealthChecks;

namespace Landeno.Datahub.Telemetry.Client;

/// <summary>
/// The collector counts as healthy when its endpoint answers without a server error. A refused
/// or timed-out connection makes it unhealthy.
/// </summary>
internal sealed class OtelCollectorHealthCheck(DatahubTelemetryConfiguration configuration) : IHealthCheck
{
    private static readonly HttpClient _httpClient = new() { Timeout = TimeSpan.FromSeconds(5) };

    public async Task<HealthCheckResult> CheckHealthAsync(HealthCheckContext context, CancellationToken cancellationToken = default)
    {
        try
        {
            using var response = await _httpClient.GetAsync(configuration.OtlpEndpoint, cancellationToken).ConfigureAwait(false);
            return (int)response.StatusCode < 500
                ? HealthCheckResult.Healthy()
                : HealthCheckResult.Unhealthy($"Collector answered {(int)response.StatusCode}");
        }
        catch (Exception ex) when (ex is HttpRequestException or TaskCanceledException)
        {
            return HealthCheckResult.Unhealthy("Collector not reachable", ex);
        }
    }
}
