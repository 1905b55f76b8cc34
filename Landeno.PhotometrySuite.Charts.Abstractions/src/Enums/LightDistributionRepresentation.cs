/*
 * Chooses whether light distribution is tabulated as luminance, or as absolute or relative
 * luminous intensity.
 */
namespace Landeno.PhotometrySuite.Charts.Abstractions.Enums;

public enum LightDistributionRepresentation
{
	LuminanceTable,
	LuminousIntensityTableAbsolute,
	LuminousIntensityTableRelative
}
