/*
 * How a sample is shown: as a pixel, cross, circle or an axis projection.
 */
namespace Landeno.PhotometrySuite.Charts.Abstractions.Enums;

public enum SampleVisualisation
{
	Pixel,
	Cross,
	Circle,
	AxisProjection
}
