/*
 * Base class for tracking records that queue themselves, serialize to JSON and are sent by writing
 * that JSON through a separate tracking logger. ActivateTracker has to run first: it builds the
 * loggers and stores the collector health check. If persistence is enabled, it also sets up the
 * blob store and starts replaying blobs left on disk. TryTrack puts the instance on a bounded
 * queue and starts a consumer that does not wait. That consumer serializes each entry into
 * _currentContent and, with persistence, swaps the JSON into a new blob. TrySend waits for the
 * consumer, checks collector health, logs the content and then clears the content and the blob.
 */
using Microsoft.Extensions.Diagnostics.HealthChecks;
using Microsoft.Extensions.Logging;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Runtime.CompilerServices;
using System.Threading.Channels;
using OpenTelemetry.PersistentStorage.FileSystem;
using OpenTelemetry.PersistentStorage.Abstractions;
using OpenTelemetry.Resources;
using Landeno.Datahub.Telemetry.Abstractions;
using Landeno.Datahub.Telemetry.Tracking.Converter;
using Landeno.Datahub.Telemetry.Client.Extensions;
using System.Text;

namespace Landeno.Datahub.Telemetry.Tracking;

public abstract class Tracker : ITracker
{
    /// <summary>
    /// Shared by all instances, so every tracker serializes double[,] properties as nested JSON
    /// arrays.
    /// </summary>
    private static readonly JsonSerializerOptions _serializerOptions = new()
    {
        Converters =
        {
            new MultidimensionalDoubleArrayConverter()
        }
    };
    /// <summary>
    /// Holds at most 10 pending entries. When it is full, DropOldest discards the oldest entry to
    /// take the newest. SingleReader holds because only the consumer holding _consuming reads.
    /// </summary>
    private readonly Channel<Tracker> _trackingQueue = Channel.CreateBounded<Tracker>(new BoundedChannelOptions(10)
    {
        FullMode = BoundedChannelFullMode.DropOldest,
        SingleReader = true,
        SingleWriter = false
    });
    private readonly CancellationTokenSource _cts = new();
    /// <summary>
    /// A single slot, so at most one consumer drains the queue at a time.
    /// </summary>
    private readonly SemaphoreSlim _consuming = new(1, 1);
    private readonly HealthCheckContext _healthCheckContext = new();
    private FileBlobProvider? _persistentFileBlobProvider;
    private PersistentBlob? _currentBlob;
    /// <summary>
    /// Last serialized JSON, written by the consumer and then read and cleared by TrySend. Each
    /// drained entry overwrites it, so only the newest entry is sent.
    /// </summary>
    private string? _currentContent;
    internal IHealthCheck? _otelCollectorHealthCheck;
    internal bool _useFilePersistence;
    private ILoggerFactory? _trackingLoggerFactory;
    private ILogger? _trackingLogger;
    private ILogger? _logger;
    private IClientIpAccessor? _clientIpAccessor;
    private bool _disposed;

    void ITracker.ActivateTracker(IHealthCheck otelCollectorHealthCheck, ILoggerFactory loggerFactory, DatahubTelemetryConfiguration configuration, IClientIpAccessor clientIpAccessor)
    {
        _clientIpAccessor = clientIpAccessor;
        // The ??= keeps the first tracking logger factory, so calling ActivateTracker again reuses
        // it while the other two loggers are created anew.
        _trackingLoggerFactory ??= LoggerFactory.Create(builder =>
            builder.SetupTrackingLogging(
                configuration,
                ResourceBuilder
                    .CreateDefault()
                    .Configure(configuration,
                        nameof(ITracker.ActivateTracker)
                    ), _clientIpAccessor)
        );
        _trackingLogger = _trackingLoggerFactory.CreateLogger(GetType().FullName ?? nameof(Tracker));
        _logger = loggerFactory.CreateLogger(GetType().FullName ?? nameof(Tracker));
        try
        {
            _useFilePersistence = configuration.UseFilePersistence;
            _otelCollectorHealthCheck = otelCollectorHealthCheck;
            // Persistence needs both the flag and a directory. A missing directory is created, and
            // if that fails or the directory still does not exist, the method returns without a
            // blob provider.
            var offlineStorageDir = configuration.UseFilePersistence ? configuration.OfflineStorageDirectory : null;
            if (offlineStorageDir == null)
            {
                _useFilePersistence = false;
            }
            if (_useFilePersistence && offlineStorageDir != null && !offlineStorageDir.Exists)
            {
                try
                {
                    Console.WriteLine($"{DateTime.Now}: Try to create storage directory");
                    offlineStorageDir.Create();
                }
                catch
                {
                    Console.WriteLine($"{DateTime.Now}: Failed to create storage directory");
                    _useFilePersistence = false;
                }
            }
            if (!_useFilePersistence || offlineStorageDir == null || !offlineStorageDir.Exists)
            {
                Console.WriteLine($"{DateTime.Now}: File persistence is disabled or storage directory does not exist.");
                return;
            }

            // The blob store lives in the offline directory with a 50 MiB size cap and maintenance
            // every 2 minutes. Blobs are kept for 2 days (172,800,000 ms), with a 60-second write
            // timeout.
            _persistentFileBlobProvider = new FileBlobProvider(
                offlineStorageDir.FullName,
                50 * 1024 * 1024,
                2 * 60 * 1000,
                2L * 24 * 60 * 60 * 1000,
                60 * 1000);
            _ = Task.Run(SendPersistedMessagesAsync);
            
        }
        catch (Exception ex)
        {
            Console.WriteLine($"{DateTime.Now}: Unhandled exception: {ex}");
            // Without a blob provider nothing can be persisted.
            _useFilePersistence = false;
        }
    }

    public string? ServiceInstanceId { get; set; }
    public string? SessionId { get; set; }
    public DateTime? StartedAt { get; set; }
    public DateTime? FinishedAt { get; set; }

    public async Task<HealthStatus> CheckOtelCollectorHealthAsync()
    {
        if (_otelCollectorHealthCheck == null)
        {
            Console.WriteLine($"{DateTime.Now}: Otel collector health check is not available.");
            // Before ActivateTracker there is no health check, so sending and replay treat the
            // collector as down.
            return HealthStatus.Unhealthy;
        }
        var health = await _otelCollectorHealthCheck.CheckHealthAsync(_healthCheckContext).ConfigureAwait(false);
        return health.Status;
    }

    public bool TryTrack()
    {
        try
        {
            var written = _trackingQueue.Writer.TryWrite(this);
            // This call is not awaited and does not wait for the semaphore. If a consumer is
            // already running, it returns at once, and a running consumer or the next TrySend,
            // which does wait, drains the entry.
            _ = ConsumeChannelAsync(waitForSemaphore: false, ct: _cts.Token);
            return written;
        }
        catch (Exception ex)
        {
            _logger?.UnhandledException(ex);
            throw;
        }
    }

    private async Task ConsumeChannelAsync(bool waitForSemaphore, CancellationToken ct)
    {
        var acquired = false;
        try
        {
            if (waitForSemaphore)
            {
                await _consuming.WaitAsync(Timeout.Infinite, ct).ConfigureAwait(false);
                acquired = true;
            }
            else
            {
                // A zero timeout returns false at once when another consumer holds the slot. The
                // acquired flag records this, so finally releases only a slot this call took.
                acquired = await _consuming.WaitAsync(0, ct).ConfigureAwait(false);
            }

            if (!acquired)
                return;

            while (_trackingQueue.Reader.TryRead(out var tracker))
            {
                ct.ThrowIfCancellationRequested();
                // Serialized with this instance's runtime type rather than the Tracker base type,
                // so subclass properties appear in the JSON. Every entry on this queue is this
                // instance, since TryTrack only writes this.
                _currentContent = JsonSerializer.Serialize(tracker, GetType(), _serializerOptions);
                if (_useFilePersistence)
                {
                    if (_persistentFileBlobProvider!.TryCreateBlob(Encoding.UTF8.GetBytes(_currentContent), out var persistentBlob) && persistentBlob != null)
                    {
                        // The previous blob is deleted before the new one replaces it. If deletion
                        // fails, the new blob is deleted and _currentBlob keeps pointing at the
                        // older blob, so one record is kept and not both.
                        if (_currentBlob != null)
                        {
                            if (!_currentBlob.TryDelete())
                            {
                                _ = persistentBlob.TryDelete();
                                continue;
                            }
                        }
                        _currentBlob = persistentBlob;
                    }
                    else
                    {
                        // A failed blob write is logged, but _currentContent stays set, so TrySend
                        // can still send it.
                        _logger?.UnhandledException(new InvalidOperationException($"Failed to persist tracking blob for {GetType().Name}."));
                    }
                }
            }
        }
        catch (OperationCanceledException)
        {
            return;
        }
        catch (Exception ex)
        {
            _logger?.UnhandledException(ex);
            return;
        }
        finally
        {
            if (acquired)
                _consuming.Release();
        }
    }
    
    public async Task<bool> TrySend()
    {
        try
        {
            // Waiting for the semaphore makes sure pending entries are serialized into
            // _currentContent before it is read.
            await ConsumeChannelAsync(waitForSemaphore: true, ct: _cts.Token).ConfigureAwait(false);
            if (string.IsNullOrEmpty(_currentContent))
            {
                _logger?.LogWarning("No content to send.");
                return false;
            }
            // When the collector is unhealthy, the content and blob stay in place, so a later
            // TrySend or the replay at a later activation can still send them.
            if (await CheckOtelCollectorHealthAsync().ConfigureAwait(false) != HealthStatus.Healthy)
            {
                Console.WriteLine($"{DateTime.UtcNow}: Otel collector is not healthy.");
                return false; // Skip sending if health check fails
            }
            _trackingLogger?.TrackingMessage(_currentContent, GetType().Name);
            // The blob is deleted only after the message was logged, so a stop before this point
            // leaves it on disk for replay.
            _ = _currentBlob?.TryDelete();
            _currentContent = null;
            _currentBlob = null;
            _logger?.LogDebug("Tracking message sent successfully.");
            return true;
        }
        catch (Exception ex)
        {
            _logger?.UnhandledException(ex);
            throw;
        }
    }

    internal async Task SendPersistedMessagesAsync()
    {
        try
        {
            while (true)
            {
                // Takes any stored blob, leases it for 1000 ms so no other reader takes it
                // meanwhile, and reads it. The loop ends when no blob is left or when any of these
                // steps fails.
                if (!_persistentFileBlobProvider!.TryGetBlob(out var blob)
                    || !blob.TryLease(1000)
                    || !blob.TryRead(out var content))
                {
                    break;
                }
                var message = Encoding.UTF8.GetString(content);
                if (await CheckOtelCollectorHealthAsync().ConfigureAwait(false) != HealthStatus.Healthy)
                {
                    break; // Stop processing if health check fails
                }
                _trackingLogger?.TrackingMessage(message, GetType().Name);

                // Each replayed blob is removed after its message was logged, so the next
                // TryGetBlob moves on to another one.
                _ = blob.TryDelete();
            }
        }
        catch (Exception ex)
        {
            _logger?.UnhandledException(ex);
        }
    }

    public void Dispose()
    {
        Dispose(disposing: true);
        GC.SuppressFinalize(this);
    }
    protected virtual void Dispose(bool disposing)
    {
        // The _disposed flag makes repeated calls no-ops, and a call with disposing false only
        // sets that flag.
        if (_disposed) return;
        _disposed = true;

        if (!disposing) return;
        // Cancelling first makes a running consumer throw OperationCanceledException at its next
        // entry and return.
        _cts.Cancel();
        _cts.Dispose();
        _consuming.Dispose();
        _persistentFileBlobProvider?.Dispose();
        _trackingLoggerFactory?.Dispose();
    }
}
