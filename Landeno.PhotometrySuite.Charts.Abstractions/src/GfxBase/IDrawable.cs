/*
 * Contract for anything drawable: it carries a ClipPath and draws itself onto an IGfxDevice.
 */
using Landeno.PhotometrySuite.Core.Interfaces;

namespace Landeno.PhotometrySuite.Charts.Abstractions.GfxBase
{
  public interface IDrawable
  {
    ClipPath ClipPath { get; set; }

    void Draw(IGfxDevice gfx);
  }
}
