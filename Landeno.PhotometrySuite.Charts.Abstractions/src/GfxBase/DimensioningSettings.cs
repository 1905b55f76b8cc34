/*
 * Holds mutable settings for drawing a dimension between two points P1 and P2. The constructor
 * sets rank 1, label width 60, 10 px per rank and no border or boundaries, and leaves the pens
 * null and the arrow offsets at 0.
 */
using Landeno.PhotometrySuite.Core.Enums;
using Landeno.PhotometrySuite.Core.Models;

namespace Landeno.PhotometrySuite.Charts.Abstractions.GfxBase;

public class DimensioningSettings
{
	public DimensioningSettings(TextStyle style, CommonUnits commonUnits)
	{
		Rank = 1;
		LabelWidth = 60;
		TextStyle = style;
		DrawBorder = false;
		DrawBoundaries = false;
		PixelScalePerRank = 10;
		CommonUnits = commonUnits;
	}

	public int Rank { get; set; }

	public int PixelScalePerRank { get; set; }

	public MutablePoint2D P1 { get; set; }

	public MutablePoint2D P2 { get; set; }

	public int LabelWidth { get; set; }

	public double LabelContent { get; set; }

	public bool DrawBorder { get; set; }

	public bool DrawBoundaries { get; set; }

	public TextStyle TextStyle { get; set; }

	public CommonUnits CommonUnits { get; set; }

	/// <summary>
	/// Distance to the reference line grows in steps of PixelScalePerRank; the defaults give 1 * 10
	/// = 10 px, and rank 3 gives 30 px.
	/// </summary>
	public int OffsetToReferenceLineInPx => Rank * PixelScalePerRank;

	public IStrokeStyle BoundaryPen { get; set; }

	public IStrokeStyle DimensionsPen { get; set; }

	public int LeftArrowOffset { get; set; }

	public int RightArrowOffset { get; set; }

	public int TopArrowOffset { get; set; }

	public int BottomArrowOffset { get; set; }
}
