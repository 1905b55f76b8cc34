namespace Landeno.PhotometrySuite.Core.Enums;

/// <summary>Typeface style of a text (TextStyle.FontType).</summary>
public enum FontType
{
}
