using Landeno.PhotometrySuite.Import.Abstractions;
using Landeno.PhotometrySuite.Import.Enums;

namespace Landeno.PhotometrySuite.Import.Detector;

/// <summary>
/// Tells a photometry file's type from its extension or from its text (LDT and IES).
/// </summary>
public class PhotometryFileTypeDetector : IPhotometryFileTypeDetector
{
#pragma warning disable CS0618 // Unknown is what a failed detection reports
    public PhotometryFileType GetPhotometryTypeByExtension(string file) =>
        Path.GetExtension(file).ToLowerInvariant() switch
        {
            ".ldt" => PhotometryFileType.Eulumdat,
            ".ies" => PhotometryFileType.Ies,
            ".cib" or ".tm14" => PhotometryFileType.CibseTm14,
            ".ltl" or ".ltli" => PhotometryFileType.Ltli,
            _ => PhotometryFileType.Unknown,
        };

    public PhotometryFileType GetPhotometryTypeByContent(Stream stream)
    {
        var start = stream.Position;
        var lines = PhotometryText.ReadLines(stream);
        stream.Position = start;

        return IsIes(lines) ? PhotometryFileType.Ies
            : IsLdt(lines) ? PhotometryFileType.Eulumdat
            : PhotometryFileType.Unknown;
    }
#pragma warning restore CS0618

    // LM-63-1991 and later open with "IESNA"; every version has a TILT= line before the numbers.
    private static bool IsIes(string[] lines) =>
        lines.FirstOrDefault(l => l.Trim().Length > 0)?.TrimStart().StartsWith("IESNA", StringComparison.OrdinalIgnoreCase) == true
        || lines.Any(l => l.TrimStart().StartsWith("TILT=", StringComparison.OrdinalIgnoreCase));

    // Eulumdat: lines 2..7 hold type (0..4), symmetry (0..4), Nc, Dc, Ng, Dg; the header has 26 lines.
    private static bool IsLdt(string[] lines)
    {
        if (lines.Length < 26)
        {
            return false;
        }

        var numbers = new double[6];
        for (var k = 0; k < 6; k++)
        {
            if (!PhotometryText.TryNumber(lines[k + 1], out numbers[k]))
            {
                return false;
            }
        }

        return numbers[0] is >= 0 and <= 4 && numbers[1] is >= 0 and <= 4 && numbers[2] >= 0 && numbers[4] >= 0;
    }
}
