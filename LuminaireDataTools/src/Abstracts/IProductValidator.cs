/*
 * Disposable pair of checks on a unified product: general validity, and validity for saving a
 * file.
 */
using System;
using UnifiedLuminaireDataTools.Abstract;

namespace LuminaireDataTools.Abstracts;

public interface IProductValidator : IDisposable
{
    bool IsProductValidToSaveFile(IUldProduct uldProduct);

    bool IsProductValid(IUldProduct uldProduct);
}
