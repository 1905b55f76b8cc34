using Landeno.PhotometrySuite.Charts.Abstractions.Enums;
using Landeno.PhotometrySuite.Core.Models;

namespace Landeno.PhotometrySuite.Charts.Abstractions.Models;

/// <summary> Describes dash patterns used at stroking lines and outlines. </summary>
public struct DashStyle
{
	/// <summary> Constructs a new style array. </summary>
	/// <param name = "solid">The length of the solid lines.</param>
	/// <param name = "gap"> The length of the gaps inbetween.</param>
	public DashStyle(int solid, int gap)
	{
		// The arguments are (solid, gap). default(DashStyle) gives 0 for both. ToString prints
		// solid first, so (4, 2) gives "4 2".
		Gap = gap;
		Solid = solid;
	}

	/// <summary> The length of the gaps inbetween solid lines. </summary>
	public int Gap { get; set; }

	/// <summary> The length of the solid lines before a gap starts. </summary>
	public int Solid { get; set; }

	/// <summary>Returns a <see cref="System.String"/> that represents this instance.</summary>
	/// <returns>A <see cref="System.String"/> that represents this instance.</returns>
	public override string ToString() => $"{Solid} {Gap}";
}

/// <summary> Holds all drawing related configurations for paths inside plots. </summary>
public struct PathSettings
{
	/// <summary> Initializes a new instance of the <see cref="PathSettings" /> struct. </summary>
	/// <param name = "angle">The angular position.</param>
	/// <param name = "width">The stroking width.</param>
	/// <param name = "pathColor">The color used for stroking paths or outlines.</param>
	/// <param name = "fillColor">The color used for filling paths or shapes.</param>
	/// <param name="dashStyle">The dash pattern used for outlines.</param>
	/// <param name="lineType">The type of line the way it is drawn: solid or dashed.</param>
	public PathSettings(double angle, double width, LandenoColor pathColor, LandenoColor fillColor,
		DashStyle dashStyle = default, LineType lineType = LineType.Solid)
	{
		// Angle is a plain double slot. The isolux defaults calculator fills it with an
		// illuminance threshold rather than a direction. If omitted, DashStyle is
		// default(DashStyle) and LineType is Solid.
		Angle = angle;
		Width = width;
		PathColor = pathColor;
		FillColor = fillColor;
		DashStyle = dashStyle;
		LineType = lineType;
	}

	/// <summary> Angular direction. </summary>
	public double Angle { get; set; }

	/// <summary> The stoking width. </summary>
	public double Width { get; set; }

	/// <summary> The stroking color used for drawing. </summary>
	public LandenoColor PathColor { get; set; }

	/// <summary> The filling color used for drawing. </summary>
	public LandenoColor FillColor { get; set; }

	/// <summary> Lenth and patterning of dash arrays. </summary>
	public DashStyle DashStyle { get; set; }

	/// <summary> Solid lines or dashed? </summary>
	public LineType LineType { get; set; }

	/// <summary>Returns a <see cref="System.String"/> that represents this instance.</summary>
	/// <returns>A <see cref="System.String"/> that represents this instance.</returns>
	public override string ToString() => $"{Angle} -> {PathColor} {LineType}";
}
