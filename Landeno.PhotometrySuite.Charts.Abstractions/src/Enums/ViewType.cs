/*
 * Chooses the view of a chart: Top, Side or Front, with Top as default.
 */
namespace Landeno.PhotometrySuite.Charts.Abstractions.Enums;

public enum ViewType
{
	Top,
	Side,
	Front,
}
