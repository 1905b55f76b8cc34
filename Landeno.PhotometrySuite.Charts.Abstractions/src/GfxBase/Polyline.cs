using System.Collections.Generic;

namespace Landeno.PhotometrySuite.Charts.Abstractions.GfxBase;

/// <summary>
/// Straight segments through a list of points, e.g. a light-distribution curve, an axis or a
/// frame; closed, its inside takes the style's fill.
/// </summary>
public sealed class Polyline : Shape
{
	public Polyline(IReadOnlyList<Point2D> points, StrokeAndFillStyle strokeAndFill, bool isClosed = false)
		: base(null)
	{
		Points = points;
		StrokeAndFillStyle = strokeAndFill;
		IsClosed = isClosed;
	}

	public IReadOnlyList<Point2D> Points { get; }

	public StrokeAndFillStyle StrokeAndFillStyle { get; }

	public bool IsClosed { get; }

	/// <see cref = "Shape" />
	public override void Draw(IGfxDevice gfx)
	{
	}
}
