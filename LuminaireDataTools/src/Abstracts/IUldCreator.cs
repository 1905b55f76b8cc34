/*
 * Facade that turns a file, URL or byte array into a product, creates empty unified products, and
 * hands products to a project or database with a DispatchStatus result. The TryEnrich overloads
 * fill an existing photometric object, data item, light-emitting object or product from a file or
 * bytes, and report success as a bool.
 */
using System;
using UnifiedLuminaireDataTools.Abstract;
using UnifiedLuminaireDataTools.Abstract.DataItem;
using UnifiedLuminaireDataTools.Abstract.LightEmittingObj;
using UnifiedLuminaireDataTools.Abstract.Photometry;

namespace LuminaireDataTools.Abstracts;

/// <summary>
/// High level facade that loads luminaire data payloads and maps them into a unified
/// luminaire product, optionally dispatching into RalneRen.
/// </summary>
public interface IUldCreator : IDisposable
{
    bool TryCreateUldFromBinary(byte[] data, out IUldProduct product);

    IUldProduct CreateEmptyUld();

    DispatchStatus SendToProject(IUldProduct product);

    DispatchStatus SendToDatabase(IUldProduct product);

    /// <summary>
    /// These creators return the general IProduct, which ProductConverter's TryGetAsUldProduct or
    /// TryGetAsSldProduct narrows to its concrete kind.
    /// </summary>
    IProduct CreateFromFile(string file);

    IProduct CreateFromUrl(string url);

    IProduct CreateFromSafeArray(byte[] bytes);

    bool TryEnrichPhotometricObj(IUldPhotometricObject photometricObject, string file);

    bool TryEnrichPhotometricObj(IUldPhotometricObject photometricObject, byte[] data);

    bool TryEnrichDataItem(IUldDataItem dataItem, string file);

    bool TryEnrichLightEmittingObj(IUldLightEmittingObject leo, string file);

    bool TryEnrichLightEmittingObj(IUldLightEmittingObject leo, byte[] data);

    bool TryEnrichProduct(IUldProduct product, string file);

    bool TryEnrichProduct(IUldProduct product, byte[] data);
}
