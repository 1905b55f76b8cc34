namespace Landeno.PhotometrySuite.Core.MathFunctions;

public struct Vector3D
{
}
