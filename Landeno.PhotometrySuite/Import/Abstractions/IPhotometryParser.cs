using Landeno.PhotometrySuite.Core.Interfaces;
using Landeno.PhotometrySuite.Import.Enums;

namespace Landeno.PhotometrySuite.Import.Abstractions;

/// <summary>
/// Reads LDT (Eulumdat) and IES (LM-63) photometry files. convertToAbsolute turns relative
/// (cd/klm) intensities into cd of the lamp flux; lorTolerance is the relative tolerance within
/// which a declared light output ratio matches the integrated one. Errors throw ParserException.
/// </summary>
public interface IPhotometryParser
{
    IPhotometryData Parse(Stream stream, bool convertToAbsolute, double lorTolerance);

    IPhotometryData Parse(string file, Validate validate, bool convertToAbsolute, double lorTolerance);

    IPhotometryData Parse(Stream stream, Validate validate, bool convertToAbsolute, double lorTolerance);
}
