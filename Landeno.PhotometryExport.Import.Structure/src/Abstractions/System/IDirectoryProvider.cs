/*
 * Puts directory creation and directory-name lookup behind an interface.
 */
using System.Diagnostics.CodeAnalysis;

namespace Landeno.PhotometryExport.Import.Structure.Abstractions.System;

public interface IDirectoryProvider
{
    void CreateDirectory(string path);

    /// <summary>
    /// The attribute declares the returned name non-null for nullable analysis.
    /// </summary>
    [return: NotNull]
    string GetDirectoryNameThrows(string path);
}
