/*
 * Chooses whether cone step sizes are found automatically or taken as defined by the user.
 */
namespace Landeno.PhotometrySuite.Charts.Abstractions.Enums;

public enum ConeStepSize
{
	Automatic,
	UserDefined,
}
