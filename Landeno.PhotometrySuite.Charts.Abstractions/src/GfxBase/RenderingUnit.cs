/*
 * Unit in which render sizes are given: Pixel, Points or Millimeters.
 */
namespace Landeno.PhotometrySuite.Charts.Abstractions.GfxBase;

public enum RenderingUnit
{
  Pixel,
  Points,
  Millimeters
}
