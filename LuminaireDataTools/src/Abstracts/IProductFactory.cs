/*
 * Creates empty unified product parts, with each child creator taking its parent (product, then
 * data item, then light-emitting object). It also tests whether a file path or byte payload can be
 * read as SLD or ULD.
 */
using UnifiedLuminaireDataTools.Abstract;
using UnifiedLuminaireDataTools.Abstract.DataItem;
using UnifiedLuminaireDataTools.Abstract.LightEmittingObj;
using UnifiedLuminaireDataTools.Abstract.Photometry;
using UnifiedLuminaireDataTools.Abstract.Sld;

namespace LuminaireDataTools.Abstracts;

/// <summary>
/// Factory for unified luminaire data products.
/// </summary>
public interface IProductFactory
{
    ISldProduct CreateSldProduct();

    IUldProduct CreateUldProduct();

    IUldDataItem CreateDataItem(IUldProduct product);

    IUldLightEmittingObject CreateLightEmittingObject(IUldDataItem dataItem, bool isEmergency);

    IUldPhotometricObject CreatePhotometricObject();

    bool IsSldReadable(string file);

    bool IsSldReadable(byte[] data);

    bool IsUldReadable(string file);

    bool IsUldReadable(byte[] data);
}
