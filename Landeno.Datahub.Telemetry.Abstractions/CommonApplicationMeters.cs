/*
 * Creates its instruments once, in the constructor, on the meter passed in, so every holder of one
 * instance records to the same instruments; the up-down counter can go back down, and the duration
 * histogram records seconds.
 */
using System.Diagnostics.Metrics;

namespace Landeno.Datahub.Telemetry.Abstractions;

/// <summary>
/// Instruments every application records on its meter.
/// </summary>
public class CommonApplicationMeters(Meter meter)
{
    public UpDownCounter<long> Active { get; } = meter.CreateUpDownCounter<long>("application.active");
    public Counter<long> Started { get; } = meter.CreateCounter<long>("application.started");
    public Counter<long> Country { get; } = meter.CreateCounter<long>("application.country");
    public Counter<long> Language { get; } = meter.CreateCounter<long>("application.language");
    public Histogram<double> ActiveDuration { get; } = meter.CreateHistogram<double>("application.active_duration", "s");
}
