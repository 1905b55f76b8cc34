namespace Landeno.PhotometrySuite.Core.MathFunctions;

/// <summary>
/// A direction in the C-gamma system, both angles in degrees.
/// </summary>
public readonly record struct CgDirection(double C, double G);
