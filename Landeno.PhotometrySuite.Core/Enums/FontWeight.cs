namespace Landeno.PhotometrySuite.Core.Enums;

/// <summary>
/// The charts use two vocabularies for the same two weights: DoNotBold is Regular and DoBold is Bold.
/// </summary>
public enum FontWeight
{
    Regular,
    Bold,
    DoNotBold = Regular,
    DoBold = Bold,
}
