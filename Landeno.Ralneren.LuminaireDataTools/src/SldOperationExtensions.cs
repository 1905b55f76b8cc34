/*
 * Maps each tagSLDOperation value to the SldOperationType member of the matching name.
 * AddSLDOperation uses it to store the interface enum on operations.
 */
using System;
using LuminaireDataTools;
using M3DToolBoxLegacy.Impl.Exceptions;

namespace Landeno.Ralneren.LuminaireDataTools
{
    public static class SldOperationExtensions
    {
        /// <summary>
        /// The discard arm catches integers cast to tagSLDOperation outside the four named values.
        /// For those it throws a wrapped InvalidCastException instead of producing a type.
        /// </summary>
        public static UnifiedLuminaireDataTools.Abstract.Sld.SldOperationType ToSldOperationType(this tagSLDOperation operation)
            => operation switch
            {
                tagSLDOperation.SLDOP_UNDEF => UnifiedLuminaireDataTools.Abstract.Sld.SldOperationType.OPERATION_TYPE_UNDEF,
                tagSLDOperation.SLDOP_REMOVE => UnifiedLuminaireDataTools.Abstract.Sld.SldOperationType.OPERATION_TYPE_REMOVE,
                tagSLDOperation.SLDOP_ADD_ALWAYS => UnifiedLuminaireDataTools.Abstract.Sld.SldOperationType.OPERATION_TYPE_ADD_ALWAYS,
                tagSLDOperation.SLDOP_ADD_IF_NEWER => UnifiedLuminaireDataTools.Abstract.Sld.SldOperationType.OPERATION_TYPE_ADD_IF_NEWER,
                _ => throw new WrappedCOMException("Unknown value", new InvalidCastException())
            };
    }
}
