// Start-up shared by the HTTP stand-ins (FileServer, OtelCollector): an HTTP listener on 127.0.0.1 with a
// free port that hands each request to the stand-in, until it is disposed.
using System.Net;
using System.Net.Sockets;

namespace Stubs;

public abstract class LocalHttpServer : IDisposable
{
    private readonly HttpListener _listener = new();

    protected LocalHttpServer()
    {
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        var port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        Address = new Uri($"http://127.0.0.1:{port}/");
        _listener.Prefixes.Add(Address.ToString());
        _listener.Start();
        _ = Task.Run(ServeAsync);
    }

    public Uri Address { get; }

    /// <summary>Answers one request; the response is closed afterwards.</summary>
    protected abstract Task AnswerAsync(HttpListenerContext context);

    private async Task ServeAsync()
    {
        while (_listener.IsListening)
        {
            HttpListenerContext context;
            try { context = await _listener.GetContextAsync(); }
            catch (Exception) { return; }
            await AnswerAsync(context);
            context.Response.Close();
        }
    }

    public void Dispose() => _listener.Close();
}
