/*
 * Base class for drawables that takes its ClipPath at construction and leaves Draw to subclasses.
 */
using Landeno.PhotometrySuite.Core.Interfaces;

namespace Landeno.PhotometrySuite.Charts.Abstractions.GfxBase;
public abstract class Shape : IDrawable
{
    public ClipPath ClipPath { get; set; }

    protected Shape(ClipPath clipPath)
    {
        this.ClipPath = clipPath;
    }

    public abstract void Draw(IGfxDevice gfx);
}
