/*
 * Stroke pattern for lines, Solid as the zero default, or Dashed.
 */
namespace Landeno.PhotometrySuite.Charts.Abstractions.Enums;

public enum LineType
{
	Solid,
	Dashed,
}
