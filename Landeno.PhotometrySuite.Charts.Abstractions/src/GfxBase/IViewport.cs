/*
 * Maps a user-space view box onto a render area in a chosen unit, and holds the drawable children
 * and non-drawable definitions.
 */
using System.Collections.Generic;

namespace Landeno.PhotometrySuite.Charts.Abstractions.GfxBase;

public interface IViewport : INonDrawable
{
	double ViewBoxX { get; set; }

	double ViewBoxY { get; set; }

	double ViewBoxWidth { get; set; }

	double ViewBoxHeight { get; set; }

	double RenderWidth { get; set; }

	double RenderHeight { get; set; }

	RenderingUnit UnitForRendering { get; set; }

	ICollection<IDrawable> Childrens { get; set; }

	ICollection<INonDrawable> Definitions { get; set; }

	/// <summary>
	/// In Viewport this uses 96 px per 72 pt and truncates: 12 pt gives 16 px, 10 pt gives 13.
	/// </summary>
	int PtToPx(double fontSizeInPt);
}
