namespace Landeno.PhotometrySuite.Analytics.Abstractions;

/// <summary>
/// Selects which per-direction entry of the UGR results is used.
/// </summary>
public enum ViewDirection
{
    CrossWise,
    LengthWise
}
