namespace Landeno.PhotometrySuite.Core.Enums;

/// <summary>Vertical placement of a text inside its box.</summary>
public enum VerticalTextAlignment
{
    Center,
}
