using Landeno.PhotometrySuite.Core.Interfaces;

namespace LuminaireDataTools.Abstracts;

/// <summary>
/// Builds photometrical containers from raw file or payload sources.
/// </summary>
public interface IPhotometryLoader
{
    /// <summary>
    /// One overload reads from a file path, the other from bytes already in memory.
    /// </summary>
    IPhotometryData CreatePhotometryData(string file);

    IPhotometryData CreatePhotometryData(byte[] data);
}
