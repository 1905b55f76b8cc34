/*
 * Position choices: Undefined as the zero default, then centre and the four sides.
 */
namespace Landeno.PhotometrySuite.Charts.Abstractions.Enums;

public enum LumPosition
{
	Undefined,
	Center,
	Left,
	Right,
	Top,
	Bottom
}
