/*
 * Builds the unified product model objects: SLD and ULD products, a data item bound to a product,
 * a light emitting object bound to a data item, and a photometric object. It also tests whether a
 * file path or a byte buffer can be read as SLD or ULD. Each readability check creates a temporary
 * product, asks it, and keeps nothing between calls. A lazily created shared instance is offered
 * through DefaultInstance.
 */
using LuminaireDataTools.Abstracts;
using UnifiedLuminaireDataTools.Abstract;
using UnifiedLuminaireDataTools.Abstract.DataItem;
using UnifiedLuminaireDataTools.Abstract.LightEmittingObj;
using UnifiedLuminaireDataTools.Abstract.Photometry;
using UnifiedLuminaireDataTools.Abstract.Sld;
using UnifiedLuminaireDataTools.Impl;
using UnifiedLuminaireDataTools.Impl.DataItem;
using UnifiedLuminaireDataTools.Impl.LightEmittingObj;
using UnifiedLuminaireDataTools.Impl.Photometry;
using UnifiedLuminaireDataTools.Impl.Sld;
using System.Threading;

namespace LuminaireDataTools.Impl;

public sealed class ProductFactory : IProductFactory
{
    private static readonly SemaphoreSlim DefaultInstanceLock = new(1, 1);

    private static IProductFactory? _defaultInstance;

    /// <summary>
    /// Returns a shared singleton instance of this factory.
    /// </summary>
    public static IProductFactory DefaultInstance
    {
        // Same double-checked creation as the other factories: an unlocked fast path, a second
        // check under the lock, and a release in finally on every return.
        get
        {
            // Avoid acquiring the async lock on every call when the shared instance is already available
            if (_defaultInstance != null)
            {
                return _defaultInstance;
            }

            try
            {
                DefaultInstanceLock.Wait();
                // Check again if instance was created by another thread while we were waiting for the lock
                if (_defaultInstance != null)
                {
                    return _defaultInstance;
                }
                return _defaultInstance ??= new ProductFactory();
            }
            finally
            {
                DefaultInstanceLock.Release();
            }
        }
    }

    public ISldProduct CreateSldProduct() => new SldProduct();

    public IUldProduct CreateUldProduct() => new UldProduct();

    public IUldDataItem CreateDataItem(IUldProduct product) => new UldDataItem(product);

    public IUldLightEmittingObject CreateLightEmittingObject(IUldDataItem dataItem, bool isEmergency) =>
        new UldLightEmittingObject(isEmergency, dataItem);

    public IUldPhotometricObject CreatePhotometricObject() => new UldPhotometricObject();

    /// <summary>
    /// A new product is created only to run the check and is then discarded.
    /// </summary>
    public bool IsSldReadable(string file) => new SldProduct().IsFileReadable(file);

    public bool IsSldReadable(byte[] data) => new SldProduct().IsFileReadable(data);

    public bool IsUldReadable(string file) => new UldProduct().IsFileReadable(file);

    public bool IsUldReadable(byte[] data) => new UldProduct().IsFileReadable(data);
}
