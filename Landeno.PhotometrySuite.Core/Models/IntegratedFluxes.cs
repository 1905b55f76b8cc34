using Landeno.PhotometrySuite.Core.Enums;

namespace Landeno.PhotometrySuite.Core.Models;

/// <summary>
/// Fluxes integrated from a light distribution, below and above the horizontal. Below, Above and
/// Sum are in lm of the luminaire; the normalised ones refer to 1000 lm of lamp flux.
/// </summary>
public sealed class IntegratedFluxes(double below, double above, double normalizedBelow, double normalizedAbove)
{
    public double Below { get; } = below;

    public double Above { get; } = above;

    public double Sum => Below + Above;

    public double NormalizedBelow { get; } = normalizedBelow;

    public double NormalizedAbove { get; } = normalizedAbove;

    public double NormalizedSum => NormalizedBelow + NormalizedAbove;

    /// <summary>BelowZero or GreaterThanZero when all flux is on one side, else TypeC.</summary>
    public LdcType LdcType => Below > 0 && Above <= 0 ? LdcType.BelowZero
        : Above > 0 && Below <= 0 ? LdcType.GreaterThanZero
        : LdcType.TypeC;

    /// <summary>Downward flux as a fraction of the total (0 without flux).</summary>
    public double GetDownwardPercentage() => Sum > 0 ? Below / Sum : 0;

    public double GetUpwardPercentage() => Sum > 0 ? Above / Sum : 0;
}
