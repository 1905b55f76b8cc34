/*
 * Direction of a linear gradient; LeftToRight is its only member.
 */
namespace Landeno.PhotometrySuite.Charts.Abstractions.GfxBase;

public enum GradientOrientation
{
  LeftToRight
}
