using Landeno.PhotometrySuite.Charts.Abstractions.Enums;
using Landeno.PhotometrySuite.Core.Models;

namespace Landeno.PhotometrySuite.Charts.Abstractions.Models;

/// <summary> Defines a single sample for a LinePlot </summary>
public struct LinePlotSample
{
	/// <summary>Initializes a new instance of the <see cref="LinePlotSample" /> struct.</summary>
	/// <param name = "x">The x.</param>
	/// <param name = "y">The y.</param>
	/// <param name = "color">The color.</param>
	/// <param name = "visualisation">The visualisation.</param>
	public LinePlotSample(double x, double y, LandenoColor color, SampleVisualisation visualisation)
	{
		// The sample is fixed once built, since all properties are get-only. ToString prints two
		// decimals, e.g. "(1.50, 2.00) > " followed by the colour and visualisation.
		X = x;
		Y = y;
		Colour = color;
		SampleVisualisation = visualisation;
	}

	/// <summary> Gets or sets the X component.</summary>
	public double X { get; }

	/// <summary> Gets or sets the Y component.</summary>
	public double Y { get; }

	/// <summary>Gets or sets the color.</summary>
	/// <value>The color.</value>
	public LandenoColor Colour { get; }

	/// <summary>Gets or sets the visualisation.</summary>
	/// <value>The visualisation.</value>
	public SampleVisualisation SampleVisualisation { get; }

	/// <summary>Returns a <see cref="System.String"/> that represents this instance.</summary>
	/// <returns>A <see cref="System.String"/> that represents this instance.</returns>
	public override string ToString() => $"({X:F2}, {Y:F2}) > {Colour} {SampleVisualisation}";
}
