// Stand-in for the datahub's OpenTelemetry collector (its address is what DatahubTelemetryConfiguration.OtelHost
// names): an HTTP listener on 127.0.0.1 with a free port that accepts OTLP/HTTP exports and keeps each one with
// its path, Authorization header and body. A GET (the provider's health check) is answered 200 while Healthy,
// else 503. HttpListener speaks no HTTP/2, which the exporters' default OTLP/gRPC needs, so starting the
// stand-in switches this process's exporters to OTLP/HTTP through the standard OTel environment variable.
using System.Collections.Concurrent;
using System.Net;
using System.Text;

namespace Stubs;

public sealed class OtelCollector : LocalHttpServer
{
    public OtelCollector()
    {
        Environment.SetEnvironmentVariable("OTEL_EXPORTER_OTLP_PROTOCOL", "http/protobuf");
    }

    public bool Healthy { get; set; } = true;
    public ConcurrentQueue<Export> Exports { get; } = new();

    /// <summary>
    /// Exports whose body holds the text (OTLP protobuf keeps strings as UTF-8).
    /// </summary>
    public List<Export> With(string text) => Exports.Where(e => e.Body.AsSpan().IndexOf(Encoding.UTF8.GetBytes(text)) >= 0).ToList();

    protected override async Task AnswerAsync(HttpListenerContext context)
    {
        using var body = new MemoryStream();
        await context.Request.InputStream.CopyToAsync(body);
        if (context.Request.HttpMethod == "POST")
            Exports.Enqueue(new Export(context.Request.Url!.AbsolutePath, context.Request.Headers["Authorization"], body.ToArray()));
        context.Response.StatusCode = context.Request.HttpMethod == "POST" || Healthy ? 200 : 503;
    }

    public record Export(string Path, string? Authorization, byte[] Body);
}
