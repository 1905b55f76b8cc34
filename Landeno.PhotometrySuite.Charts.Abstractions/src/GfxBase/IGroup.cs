/*
 * Drawable that holds child elements and moves, rotates or scales them as one group.
 */
using System.Collections.Generic;

namespace Landeno.PhotometrySuite.Charts.Abstractions.GfxBase;

public interface IGroup : IDrawable
{
	IEnumerable<IDrawable> Elements { get; }

	void Translate(int x, int y);

	void Rotate(double phi);

	void Scale(double x, double y);
}
