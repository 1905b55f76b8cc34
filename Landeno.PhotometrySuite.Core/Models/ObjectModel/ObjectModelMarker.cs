namespace Landeno.PhotometrySuite.Core.Models.ObjectModel;

/// <summary>
/// Holds this namespace open: 002's ViewSettings imports it although it uses nothing from it, and a
/// using of an empty namespace does not compile.
/// </summary>
public static class ObjectModelMarker
{
}
