namespace Landeno.PhotometrySuite.Charts.Abstractions.GfxBase;

/// <summary> Dimension of the diagram. Used for setting up the coordinate system for graphical operations </summary>
public struct CanvasSize
{
	/// <summary> For squared diagrams. Initializes a new instance of the <see cref="CanvasSize" />. </summary>
	/// <param name="height">Height and width of a diagram.</param>
	public CanvasSize(int height)
	{
		// Gives a square canvas, e.g. 400 becomes 400 x 400. default(CanvasSize) is 0 x 0.
		Width = height;
		Height = height;
	}

	/// <summary> Initializes a new instance of the <see cref="CanvasSize" />. </summary>
	/// <param name="width">The width.</param>
	/// <param name="height">The height.</param>
	public CanvasSize(int width, int height)
	{
		Width = width;
		Height = height;
	}

	/// <summary> The horizontal size of the plot. </summary>
	public int Width { get; set; }

	/// <summary> The vertical size of the plot. </summary>
	public int Height { get; set; }

	/// <summary>Returns a <see cref="System.String"/> that represents this instance.</summary>
	/// <returns>A <see cref="System.String"/> that represents this instance.</returns>
	public override string ToString() => $"{Width} x {Height}";
}
