/*
 * Tests offline persistence of tracking records, the matrix JSON converter and platform info
 * lookups. Start builds a provider that persists to a given folder, with a Usage tracker whose
 * Catalogue marks the run a record belongs to. The persistence test runs two activations on the
 * same folder: first against an unhealthy collector, so the record stays on disk, then against a
 * healthy one, so the next activation sends the stored record and empties the folder. The platform
 * test expects Linux and overrides XDG_DATA_HOME, restoring it afterwards.
 */
using System.Text.Json;
using Landeno.Datahub.Telemetry.Abstractions;
using Landeno.Datahub.Telemetry.Client;
using Landeno.Datahub.Telemetry.Tracking;
using Landeno.Datahub.Telemetry.Tracking.Converter;
using Stubs;

namespace Program.Tests;

public class TelemetryTrackingTests
{
    /// <summary>
    /// Its matrix reaches the collector written as nested row arrays, as the [[1,2],[3,4]] check
    /// shows.
    /// </summary>
    public sealed class Usage : Tracker
    {
        public string? Catalogue { get; set; }
        public double[,] Matrix { get; set; } = new double[,] { { 1, 2 }, { 3, 4 } };
    }

    private static (DatahubTelemetryProvider, Usage) Start(OtelCollector collector, string folder, string catalogue)
    {
        var configuration = new DatahubTelemetryConfiguration
        {
            Version = "1.0", ServiceInstanceId = "instance-7", OtelHost = collector.Address,
            UseFilePersistence = true, OfflineStorageDirectoryPath = folder
        };
        var usage = new Usage { Catalogue = catalogue, StartedAt = DateTime.UtcNow };
        return (new DatahubTelemetryProvider(configuration, new(), null, null, null, usage), usage);
    }

    /// <summary>
    /// Returns the text of every file in the folder; one file per unsent record is what the test
    /// expects.
    /// </summary>
    private static string[] Blobs(string folder) =>
        Directory.GetFiles(folder).Select(File.ReadAllText).ToArray();

    [Fact]
    public async Task RecordIsPersistedKeptWhileUnhealthyAndSentOnNextActivation()
    {
        var folder = Directory.CreateTempSubdirectory().FullName;
        using var collector = new OtelCollector { Healthy = false };

        var (provider, usage) = Start(collector, folder, "first-run");
        // Lets the activation's background send of earlier records find the folder empty; had it
        // leased this run's blob, the blob would stay locked until the storage's maintenance.
        await Task.Delay(1000);
        // Tracking succeeds, but sending to the unhealthy collector fails, so the record is left
        // as a single file holding its JSON.
        Assert.True(usage.TryTrack());
        Assert.False(await usage.TrySend());
        var kept = Assert.Single(Blobs(folder));
        Assert.Contains("\"Catalogue\":\"first-run\"", kept);
        usage.Dispose();
        provider.Dispose();

        // The second activation sends the stored first-run record in the background; the loop
        // polls at most 100 times at 50 ms, five seconds in all, until the folder is empty.
        collector.Healthy = true;
        (provider, usage) = Start(collector, folder, "second-run");
        for (var i = 0; i < 100 && Directory.GetFiles(folder).Length > 0; i++) await Task.Delay(50);
        Assert.Empty(Blobs(folder));
        usage.TryTrack();
        // Sending now succeeds directly and leaves nothing on disk.
        Assert.True(await usage.TrySend());
        Assert.Empty(Blobs(folder));
        usage.Dispose();
        provider.Dispose();

        // Each run's record reached the collector exactly once, and the first-run record shows the
        // matrix written as rows.
        Assert.Single(collector.With("{\"Catalogue\":\"first-run\",\"Matrix\":[[1,2],[3,4]]"));
        Assert.Single(collector.With("{\"Catalogue\":\"second-run\""));
        // The exports with a run marker are exactly those that carry trackingMessageType.
        Assert.Equal(collector.With("-run"), collector.With("trackingMessageType"));
        Directory.Delete(folder, true);
    }

    [Theory]
    [InlineData("[[1.5,2,3],[4,5,6]]", 2, 3)]
    [InlineData("[]", 0, 0)]
    public void ConverterWritesAndReadsRowsOfMatrix(string json, int rows, int columns)
    {
        // The converter reads rows of arrays, and [] gives a 0 by 0 matrix. Each case must
        // serialise back to the same text, so 1.5 keeps its fraction and 2 is written without one.
        var options = new JsonSerializerOptions { Converters = { new MultidimensionalDoubleArrayConverter() } };
        var matrix = JsonSerializer.Deserialize<double[,]>(json, options)!;
        Assert.Equal((rows, columns), (matrix.GetLength(0), matrix.GetLength(1)));
        Assert.Equal(json, JsonSerializer.Serialize(matrix, options));
    }

    [Fact]
    public void OperatingSystemAndHostProgramInformationOnLinux()
    {
        // Outside the host program, these lookups give empty strings and sector 0.
        Assert.Equal(UserOperatingSystem.Linux, OperatingSystemInfoAccess.GetUserOperatingSystem());
        Assert.Equal("", RalnerenInfoAccess.GetEvoVersion());
        Assert.Equal("", RalnerenInfoAccess.GetInstanceId());
        Assert.Equal(0, RalnerenInfoAccess.GetUserSector());

        var dataHome = Environment.GetEnvironmentVariable("XDG_DATA_HOME");
        // XDG_DATA_HOME points at a fresh temporary folder so LoginCacheXmlPath resolves inside
        // it; before the cache file exists, the user id is empty.
        Environment.SetEnvironmentVariable("XDG_DATA_HOME", Directory.CreateTempSubdirectory().FullName);
        try
        {
            Assert.Equal("", RalnerenInfoAccess.GetLdapUserId());
            var path = RalnerenInfoAccess.LoginCacheXmlPath();
            Directory.CreateDirectory(Path.GetDirectoryName(path)!);
            // Once the cache file exists at that path, the user id and token are read from its
            // elements.
            File.WriteAllText(path, "<LoginCache><UserId>user-9</UserId><Token>token-3</Token></LoginCache>");
            Assert.Equal("user-9", RalnerenInfoAccess.GetLdapUserId());
            Assert.Equal("token-3", RalnerenInfoAccess.GetRalnerenToken());
        }
        finally
        {
            // Environment variables are process-wide, so the old value is restored even when an
            // assertion fails.
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", dataHome);
        }
    }
}
