using System.Collections.Generic;

namespace Landeno.PhotometrySuite.Charts.Abstractions.GfxBase;

/// <summary>
///   A group of shapes which aren't treated independently, i.e. they are moved, rotated
///   or scales together and derives their drawing path based on the coordinate system
///   delivered by using the <see cref = "ClipPath" />s.
/// </summary>
public sealed class CanonicalGroup : Shape, IGroup
{
	/// <summary>
	/// Stored as given and may be null.
	/// </summary>
	public readonly string ArbitraryCode;

	/// <summary> Initializes a new instance of the <see cref="CanonicalGroup" />. </summary>
	/// <param name = "elements">Text fragments in a sequence.</param>
	/// <param name = "arbitraryCode">The code.</param>
	/// <param name = "clipPath">Optional reference to the clipping path.</param>
	public CanonicalGroup(IEnumerable<IDrawable> elements, string arbitraryCode = null, ClipPath clipPath = null)
		: base(clipPath)
	{
		// The sequence is kept as passed, not copied, so a lazy query is evaluated again on each
		// enumeration.
		Elements = elements;
		ArbitraryCode = arbitraryCode;
	}

	/// <summary>The sole property inherited by <see cref = "IGroup" />.</summary>
	public IEnumerable<IDrawable> Elements { get; }

	/// <see cref = "IGroup" />
	public void Translate(int x, int y)
	{
	}

	/// <see cref = "IGroup" />
	public void Rotate(double phi)
	{
	}

	/// <see cref = "IGroup" />
	public void Scale(double x, double y)
	{
	}

	/// <see cref = "Shape" />
	public override void Draw(IGfxDevice gfx)
	{
	}
}
