/*
 * Chooses whether Cartesian axis steps are set automatically or kept at a fixed size.
 */
namespace Landeno.PhotometrySuite.Charts.Abstractions.Enums;

public enum CartesianStepSize
{
	Automatic,
	Fixed,
}
