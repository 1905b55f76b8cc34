// Stand-in for a manufacturer's web server that luminaire data is downloaded from (004's Downloader,
// UldCreator.CreateFromUrl, SLDHelper.LoadURL): an HTTP listener on 127.0.0.1 with a free port that
// answers GET /<name> with the bytes of the file of that name in its folder, and 404 otherwise.
using System.Net;

namespace Stubs;

public sealed class FileServer(string folder) : LocalHttpServer
{
    private readonly string _folder = Path.GetFullPath(folder);

    protected override async Task AnswerAsync(HttpListenerContext context)
    {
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
    }
}
