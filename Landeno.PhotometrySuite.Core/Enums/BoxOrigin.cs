namespace Landeno.PhotometrySuite.Core.Enums;

/// <summary>Corner of a text box that its position refers to (TextStyle.BoxOrigin).</summary>
public enum BoxOrigin
{
}
