// Stand-in for a manufacturer's web server that luminaire data is downloaded from (004's Downloader,
// UldCreator.CreateFromUrl, SLDHelper.LoadURL): an HTTP listener on 127.0.0.1 with a free port that
// answers GET /<name> with the bytes of the file of that name in its folder, and 404 otherwise.
using System.Net;
using System.Net.Sockets;

namespace Stubs;

public sealed class FileServer : IDisposable
{
    private readonly HttpListener _listener = new();
    private readonly string _folder;

    public FileServer(string folder)
    {
        _folder = Path.GetFullPath(folder);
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

    private async Task ServeAsync()
    {
        while (_listener.IsListening)
        {
            HttpListenerContext context;
            try { context = await _listener.GetContextAsync(); }
            catch (Exception) { return; }
            var file = Path.Combine(_folder, Path.GetFileName(Uri.UnescapeDataString(context.Request.Url!.AbsolutePath)));
            if (File.Exists(file))
            {
                var bytes = await File.ReadAllBytesAsync(file);
                await context.Response.OutputStream.WriteAsync(bytes);
            }
            else
            {
                context.Response.StatusCode = 404;
            }

            context.Response.Close();
        }
    }

    public void Dispose() => _listener.Close();
}
