/*
 * Shape of a body; Undefined is the zero default, then Circle and Rectangle.
 */
namespace Landeno.PhotometrySuite.Charts.Abstractions.Enums;

public enum BodyShape
{
	Undefined,
	Circle,
	Rectangle
}
