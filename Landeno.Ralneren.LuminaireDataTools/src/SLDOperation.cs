using System;
using UnifiedLuminaireDataTools.Abstract.Sld;

namespace Landeno.Ralneren.LuminaireDataTools
{
    /// <summary>
    /// Read-only COM view over one SLD operation. Every property reads the wrapped operation at
    /// call time.
    /// </summary>
    internal class SLDOperation : ISLDOperation2
    {
        private readonly ISldOperation _sldOperation;

        internal SLDOperation(ISldOperation sldOperation)
        {
            _sldOperation = sldOperation;
        }

        public int ArticleID => _sldOperation.ArticleId;

        public int OperationType => (int) _sldOperation.OperationType;

        /// <summary>
        /// Remove operations carry no product, so asking for one throws. Otherwise the product of
        /// the owning bundle with the operation's article id is returned; without one it throws.
        /// </summary>
        public object Product => _sldOperation.OperationType == SldOperationType.OPERATION_TYPE_REMOVE
                ? throw new M3DToolBoxLegacy.Impl.Exceptions.WrappedCOMException("Product has been removed")
                : _sldOperation.Parent?.Products.FirstOrDefault(x => x.ArticleId == _sldOperation.ArticleId) is { } product
                    ? new Landeno.Ralneren.UnifiedLuminaireData.ProductClass(product)
                    : throw new M3DToolBoxLegacy.Impl.Exceptions.WrappedCOMException(
                        "Operation has no product",
                        new NullReferenceException()
                    );

        /// <summary>
        /// Exposes the status enum as its underlying integer for COM callers.
        /// </summary>
        public int Status => (int) _sldOperation.OperationStatus;
    }
}
