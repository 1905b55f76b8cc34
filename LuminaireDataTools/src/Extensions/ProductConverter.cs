/*
 * Try-pattern type tests that narrow an IProduct to IUldProduct or ISldProduct. On a mismatch,
 * including a null product, the out value is null and the result is false.
 */
using UnifiedLuminaireDataTools.Abstract;
using UnifiedLuminaireDataTools.Abstract.Sld;

namespace LuminaireDataTools.Extensions;

public static class ProductConverter
{
    /// <summary>
    /// This method has no this modifier, so it is called as
    /// ProductConverter.TryGetAsUldProduct(product, out uld).
    /// </summary>
    public static bool TryGetAsUldProduct(IProduct product, out IUldProduct uldProduct)
    {
        uldProduct = null;
        if (product is not IUldProduct cast)
        {
            return false;
        }

        uldProduct = cast;
        return true;
    }

    public static bool TryGetAsSldProduct(this IProduct product, out ISldProduct sldProduct)
    {
        sldProduct = null;
        if (product is not ISldProduct cast)
        {
            return false;
        }

        sldProduct = cast;
        return true;
    }
}
