namespace LuminaireDataTools.Abstracts;

/// <summary>
/// Generic binary downloader.
/// </summary>
public interface IDownloader
{
    /// <summary>
    /// The whole payload comes back as one array and is held in memory at once.
    /// </summary>
    byte[] Download(string uri);
}
