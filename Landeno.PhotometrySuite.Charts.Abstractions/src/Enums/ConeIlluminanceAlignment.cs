/*
 * Places cone illuminance values right or left in their own column, or centred inside the cones.
 */
namespace Landeno.PhotometrySuite.Charts.Abstractions.Enums;

public enum ConeIlluminanceAlignment
{
	RightInOwnColumn,
	LeftInOwnColumn,
	CenteredInsideCones,
}
