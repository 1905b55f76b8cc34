/*
 * Names the chart layers CoordSys, CoordSysLabels, Data, Frame and Legend; CoordSys is the zero
 * default.
 */
namespace Landeno.PhotometrySuite.Charts.Abstractions.Enums;

public enum LayerType
{
	CoordSys,
	CoordSysLabels,
	Data,
	Frame,
	Legend
}
