namespace Landeno.PhotometrySuite.Core.Enums;

/// <summary>Unit of a dimension label (DimensioningSettings.CommonUnits).</summary>
public enum CommonUnits
{
}
