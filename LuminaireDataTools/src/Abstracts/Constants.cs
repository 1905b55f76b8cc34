using Landeno.PhotometrySuite.Core.Enums;

namespace LuminaireDataTools.Abstracts;

/// <summary>
/// Global constants shared by converters and importers.
/// </summary>
public static class Constants
{
    /// <summary>
    /// Light output ratio handling in the bundled photometry library.
    /// </summary>
    public const LorReturnMode DefaultLorReturnMode = LorReturnMode.ReturnMatchingLor;

    /// <summary>
    /// Conventional reference flux used by many LDT files.
    /// </summary>
    public const double ReferenceFlux = 1000;
}
