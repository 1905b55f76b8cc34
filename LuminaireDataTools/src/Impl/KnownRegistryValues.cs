/*
 * Holds a full HKEY_CURRENT_USER key path and a value name for the ULD export setting.
 */
namespace LuminaireDataTools.Impl;

internal static class KnownRegistryValues
{
    public const string GlobalsKey = @"HKEY_CURRENT_USER\SOFTWARE\LANDENO GmbH\RalneRen 2.0\Global";
    public const string EnableUldExportKey = "EnableULDExport";
}
