namespace LuminaireDataTools.Abstracts;

/// <summary>
/// File-system helper for detecting file kinds and managing temporary artifacts.
/// </summary>
public interface IFileHelper
{
    bool TryDelete(string file);
    bool Exists(string file);

    FileType GetFileType(string file);

    /// <summary>
    /// This overload detects the type from the content bytes, not from a path.
    /// </summary>
    FileType GetFileType(byte[] data);

    /// <summary>
    /// The out value is meaningful only when the method returns true.
    /// </summary>
    bool TryGetUrl(string path, out string url);
    bool TryGetLocalPath(string path, out string localPath);

    /// <summary>
    /// Persists bytes to a temporary file and returns the path.
    /// </summary>
    bool TryToSaveTemporary(byte[] bytes, out string savedAt);
}
