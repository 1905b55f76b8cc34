/*
 * Record returned by ICieMethod.GetCIELuminaireClass. It holds the lamp type, surface-illuminator
 * flag, flux and FluxCode in readonly fields.
 */
using Landeno.PhotometrySuite.Core.Enums;

namespace Landeno.PhotometrySuite.Analytics.Abstractions;

public struct LuminaireClass(LampType type, bool isSurfaceIlluminator, double flux, FluxCode code)
{
    public readonly LampType Type = type;
    public readonly double Flux = flux;
    public readonly FluxCode FluxCode = code;
    public readonly bool IsSurfaceIlluminator = isSurfaceIlluminator;
}
