namespace Landeno.PhotometrySuite.Core.Enums;

/// <summary>Horizontal placement of a text inside its box.</summary>
public enum TextAlignment
{
    Left,
    Center,
    Right,
}
