namespace Landeno.PhotometrySuite.Core.Enums;

/// <summary>Units in which dimensions are shown.</summary>
public enum SystemOfUnits
{
    Metric,
}
