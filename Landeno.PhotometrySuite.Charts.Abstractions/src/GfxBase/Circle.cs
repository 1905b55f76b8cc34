namespace Landeno.PhotometrySuite.Charts.Abstractions.GfxBase;

/// <summary>
///   Parametrized drawable circle.
/// </summary>
public sealed class Circle : Shape, INonDrawable
{
	/// <summary> Initializes a new instance of the <see cref="Circle" />. </summary>
	/// <param name = "p">Position of the circle as a <see cref = "MutablePoint2D" />.</param>
	/// <param name = "radius">Radius of the circle.</param>
	/// <param name = "strokeAndFill">
	///   The <see cref = "IStrokeStyle" /> and represented as a <see cref = "StrokeAndFillStyle" />.
	/// </param>
	/// <param name = "clipPath">Optional reference to the clipping path.</param>
	public Circle(MutablePoint2D p, double radius, StrokeAndFillStyle strokeAndFill, ClipPath clipPath = null)
		: base(clipPath)
	{
		// The coordinates are copied as doubles, so later changes to the passed point do not move
		// the circle.
		X = p.X;
		Y = p.Y;
		Radius = radius;
		StrokeAndFillStyle = strokeAndFill;
	}

	/// <summary> Initializes a new instance of the <see cref="Circle" />. </summary>
	/// <param name = "x">The X position.</param>
	/// <param name = "y">The Y position.</param>
	/// <param name = "radius">Radius of the circle.</param>
	/// <param name = "strokeAndFill">
	///   The <see cref = "IStrokeStyle" /> and represented as a <see cref = "StrokeAndFillStyle" />.
	/// </param>
	/// <param name = "clipPath">Optional reference to the clipping path.</param>
	public Circle(double x, double y, double radius, StrokeAndFillStyle strokeAndFill, ClipPath clipPath = null)
		: base(clipPath)
	{
		// The clip path is optional. Null is forwarded to the Shape base unchanged.
		X = x;
		Y = y;
		Radius = radius;
		StrokeAndFillStyle = strokeAndFill;
	}

	/// <summary>The horizontal position of the circle.</summary>
	public double X { get; set; }

	/// <summary>The vertical position of the circle.</summary>
	public double Y { get; set; }

	/// <summary>The set radius of the circle.</summary>
	public double Radius { get; set; }

	/// <summary>
	///   The <see cref = "IStrokeStyle" /> and represented as a <see cref = "StrokeAndFillStyle" />.
	/// </summary>
	public StrokeAndFillStyle StrokeAndFillStyle { get; set; }

	/// <see cref = "INonDrawable" />
	public object Transform() => null;

	/// <see cref = "Shape" />
	public override void Draw(IGfxDevice gfx)
	{
	}
}
