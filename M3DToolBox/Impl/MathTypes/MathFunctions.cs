namespace M3DToolBox.Impl.MathTypes;

/// <summary>
/// Callers use ApproxZero both as <c>MathFunctions.ApproxZero(x)</c> and as <c>x.ApproxZero()</c>, so
/// the comparisons are extension methods.
/// </summary>
public static class MathFunctions
{
    /// <summary>Tolerance of the approximate comparisons; sizes are in metres, so a micrometre.</summary>
    public const double Epsilon = 1e-6;

    public static bool ApproxZero(this double value) => Math.Abs(value) < Epsilon;

    public static bool ApproxEquals(this double value, double other) => (value - other).ApproxZero();

    public static double ToRadian(double degree) => degree * Math.PI / 180.0;
}
