using System.Collections;
using UnifiedLuminaireDataTools.Abstract;

namespace Landeno.Ralneren.UnifiedLuminaireData;

/// <summary>
/// The COM object through which the host program RalneRen passes a ULD product.
/// </summary>
public class Product(IUldProduct uldProduct)
{
    public IUldProduct UldProduct { get; } = uldProduct;
}

/// <summary>Product under its Class-suffixed COM name.</summary>
public class ProductClass(IUldProduct uldProduct) : Product(uldProduct);

/// <summary>
/// A read-only COM collection over the array it is given.
/// </summary>
public class StaticCollection(Array items) : IEnumerable
{
    public IEnumerator GetEnumerator() => items.GetEnumerator();
}
