/*
 * Declares the Point3D value type, which has no members of its own.
 */
namespace Landeno.PhotometrySuite.Core.MathFunctions;

public struct Point3D
{
}
