namespace Landeno.PhotometrySuite.Charts.Abstractions.Enums;

/// <summary>
/// Selects which of two standards, Cie117 or Cie190, applies; Cie117 is the zero default.
/// </summary>
public enum UgrStandard
{
	Cie117,
	Cie190
}
