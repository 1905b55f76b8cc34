/*
 * Fetches a resource by URI synchronously over one HttpClient shared by all instances, and returns
 * the whole body as bytes. A lazily built default instance serves callers that have no downloader
 * of their own.
 */
using System.Net.Http;
using System.Threading;
using LuminaireDataTools.Abstracts;
using M3DToolBox.Extensions;

namespace LuminaireDataTools.Impl;

public sealed class Downloader : IDownloader
{
    private static readonly HttpClient HttpClient = new();
    private static IDownloader? _defaultInstance;
    private static readonly SemaphoreSlim DefaultInstanceLock = new(1, 1);

    public static IDownloader DefaultInstance
    {
        get
        {
            if (_defaultInstance != null)
            {
                return _defaultInstance;
            }

            try
            {
                DefaultInstanceLock.Wait();

                if (_defaultInstance != null)
                {
                    return _defaultInstance;
                }

                return _defaultInstance ??= new Downloader();
            }
            finally
            {
                DefaultInstanceLock.Release();
            }
        }
    }

    public byte[] Download(string uri)
    {
        using var request = new HttpRequestMessage(HttpMethod.Get, uri);
        using var response = HttpClient.Send(request);

        // Non-success status codes throw HttpRequestException here, so callers never receive an
        // error response's body as data.
        response.EnsureSuccessStatusCode();

        using var contentStream = response.Content.ReadAsStream();

        // The response stream is read to its end, so the whole body is held in memory.
        return contentStream.ToArray();
    }
}
