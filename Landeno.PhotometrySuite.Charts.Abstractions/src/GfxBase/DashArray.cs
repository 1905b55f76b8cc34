namespace Landeno.PhotometrySuite.Charts.Abstractions.GfxBase;

/// <summary> Describes dash patterns used at stroking lines and outlines. </summary>
public class DashArray : INonDrawable
{
	/// <summary> Creates the translation, rotation or scaling matrix. </summary>
	public object Transform() => null;

	public DashArray()
	{
		// The defaults are 5 solid and 2 gap, unlike DashStyle, whose default is 0 and 0.
		Solid = 5.0;
		Gap = 2.0;
	}

	public DashArray(double solid, double gap)
	{
		Solid = solid;
		Gap = gap;
	}

	public double Solid { get; set; }

	public double Gap { get; set; }
}
