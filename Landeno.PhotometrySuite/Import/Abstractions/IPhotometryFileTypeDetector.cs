using Landeno.PhotometrySuite.Import.Enums;

namespace Landeno.PhotometrySuite.Import.Abstractions;

public interface IPhotometryFileTypeDetector
{
    PhotometryFileType GetPhotometryTypeByExtension(string file);

    /// <summary>Reads from the stream's position and puts the position back.</summary>
    PhotometryFileType GetPhotometryTypeByContent(Stream stream);
}
