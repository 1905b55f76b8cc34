/*
 * Horizontal placement: Left, Center or Right, with Left as the zero default.
 */
namespace Landeno.PhotometrySuite.Charts.Abstractions.Enums;

public enum HorizontalAlignment
{
	Left,
	Center,
	Right
}
