/*
 * Copies data from photometry-library objects into unified ones: parsed photometry into a product,
 * data item, light-emitting object or photometric object, equipment into lamp data, and an
 * IM3dDescr into a data item. The product overload also receives the source FileType, and the
 * light-emitting and photometric overloads take a setShape flag.
 */
using Landeno.PhotometrySuite.Core.Interfaces;
using M3DToolBox.Abstract;
using UnifiedLuminaireDataTools.Abstract;
using UnifiedLuminaireDataTools.Abstract.DataItem;
using UnifiedLuminaireDataTools.Abstract.LampData;
using UnifiedLuminaireDataTools.Abstract.LightEmittingObj;
using UnifiedLuminaireDataTools.Abstract.Photometry;

namespace LuminaireDataTools.Abstracts;

/// <summary>
/// Synchronizes photometric and luminaire metadata across unified products.
/// </summary>
public interface IUldObjectEnricher
{
    void Enrich(IUldProduct product, IPhotometryData photometryData, FileType fileType);

    void Enrich(IUldDataItem dataItem, IPhotometryData photometryData);

    void Enrich(IUldLightEmittingObject leo, IPhotometryData photometryData, bool setShape);

    void Enrich(IUldLampData lamp, Landeno.PhotometrySuite.Core.Interfaces.IEquipmentImmutable equipment);

    void Enrich(IUldPhotometricObject photometricObject, IPhotometryData photometryData, bool setShape);

    void Enrich(IUldDataItem dataItem, IM3dDescr m3D);
}
