/*
 * Places the cone column description either inside the legend or inside the chart area.
 */
namespace Landeno.PhotometrySuite.Charts.Abstractions.Enums;

public enum ConeColumnDescriptionAlignment
{
	InsideLegend,
	InsideChart,
}
