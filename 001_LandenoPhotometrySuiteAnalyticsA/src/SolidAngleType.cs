namespace Landeno.PhotometrySuite.Analytics.Abstractions;

/// <summary>
/// Explicit values keep the numbers fixed if members are reordered.
/// </summary>
public enum SolidAngleType {
    Down = 0,
    Torward = 1,
    Backlight = 2,
    Up = 3
}
