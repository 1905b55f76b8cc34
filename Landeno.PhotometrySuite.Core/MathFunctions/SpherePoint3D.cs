/*
 * Declares the SpherePoint3D value type, which has no members of its own.
 */
namespace Landeno.PhotometrySuite.Core.MathFunctions;

public struct SpherePoint3D
{
}
