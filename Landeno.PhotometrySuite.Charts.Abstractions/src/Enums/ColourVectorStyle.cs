/*
 * Selects how colour vectors are drawn: against a normalized gamut, an absolute gamut, or per test
 * colour.
 */
namespace Landeno.PhotometrySuite.Charts.Abstractions.Enums;

public enum ColourVectorStyle
{
	NormalizedGamut,
	AbsoluteGamut,
	EachTestColour
}
