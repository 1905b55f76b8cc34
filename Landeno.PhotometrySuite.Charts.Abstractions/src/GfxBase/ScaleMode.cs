/*
 * Chooses whether a scale is set automatically or defined by the user.
 */
namespace Landeno.PhotometrySuite.Charts.Abstractions.GfxBase;

public enum ScaleMode
{
	Automatic,
	UserDefined
}
