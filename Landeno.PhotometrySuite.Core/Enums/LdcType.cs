namespace Landeno.PhotometrySuite.Core.Enums;

/// <summary>
/// Which part of the C-plane light distribution curve (LDC) holds the light: 002's charts draw
/// TypeC (both hemispheres); a photometry's integrated fluxes report BelowZero (only below the
/// horizontal), GreaterThanZero (only above) or TypeC (both).
/// </summary>
public enum LdcType
{
    TypeC,
    BelowZero,
    GreaterThanZero,
}
