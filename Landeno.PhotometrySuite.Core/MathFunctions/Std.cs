namespace Landeno.PhotometrySuite.Core.MathFunctions;

public static class Std
{
    /// <summary>
    /// Flux in lm that relative (cd/klm) photometries refer to.
    /// </summary>
    public const double ReferenceFlux = 1000.0;
}
