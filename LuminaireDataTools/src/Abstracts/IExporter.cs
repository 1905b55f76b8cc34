using Landeno.PhotometrySuite.Charts.Abstractions.GfxBase;
using Landeno.PhotometrySuite.Core.Interfaces;
using UnifiedLuminaireDataTools.Abstract.LightEmittingObj;
using UnifiedLuminaireDataTools.Abstract.Photometry;

namespace LuminaireDataTools.Abstracts;

/// <summary>
/// Produces derived artifacts (polar diagram graphics, LDT text payload) from
/// unified photometric data.
/// </summary>
public interface IExporter
{
    /// <summary>
    /// Renders a polar light-distribution diagram.
    /// </summary>
    /// <param name="photometricObject">Unified photometric object.</param>
    /// <param name="size">Square image edge length in pixels.</param>
    /// <param name="format">Output image format.</param>
    /// <returns>Encoded image bytes.</returns>
    byte[] CreatePolarDiagram(IUldPhotometricObject photometricObject, int size, GfxFormat format);

    /// <summary>
    /// Same diagram built from the photometry library's data instead of the unified object; size
    /// and format mean the same.
    /// </summary>
    byte[] CreatePolarDiagram(IPhotometryData photometryData, int size, GfxFormat format);

    /// <summary>
    /// Same diagram built from a unified light-emitting object.
    /// </summary>
    byte[] CreatePolarDiagram(IUldLightEmittingObject uldLightEmittingObj, int size, GfxFormat format);

    /// <summary>
    /// Builds an Eulumdat (*.ldt) textual representation.
    /// </summary>
    /// <param name="photometricObject">The photometric data to export.</param>
    /// <returns>The LDT file bytes.</returns>
    byte[] CreateLdtFile(IUldPhotometricObject photometricObject);
}
