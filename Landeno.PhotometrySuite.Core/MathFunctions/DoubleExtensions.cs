/*
 * Extension helpers on double: a zero test with a fixed tolerance, and degree–radian conversion.
 */
namespace Landeno.PhotometrySuite.Core.MathFunctions;

public static class DoubleExtensions
{
    /// <summary>Below this magnitude a value counts as zero.</summary>
    private const double Tolerance = 1e-10;

    /// <summary>
    /// Strict less-than: a magnitude of exactly 1e-10 is not treated as zero.
    /// </summary>
    public static bool IsZero(this double value) => Math.Abs(value) < Tolerance;

    public static double ToRadian(this double degree) => degree * Math.PI / 180.0;

    public static double ToDegree(this double radian) => radian * 180.0 / Math.PI;
}
