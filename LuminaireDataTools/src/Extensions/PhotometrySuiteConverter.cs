/*
 * Maps the bundled library's symmetry and interpolation enums to and from their unified
 * counterparts using switch expressions. Library C pairs with unified SymmetricTo360, and every
 * other symmetry member pairs with the one of the same name. Any value outside the listed cases
 * falls back to D or Linear rather than throwing.
 */
using UnifiedLuminaireDataTools.Abstract.Photometry;
using PhotometrySuite = Landeno.PhotometrySuite.Core;

namespace LuminaireDataTools.Extensions;

/// <summary>
/// PhotometrySuite specific conversion methods
/// </summary>
public static class PhotometrySuiteConverter
{
    // LdtSymmetry converters
    public static LdtSymmetry ToUnifiedLuminaireData(this PhotometrySuite.Enums.LdtSymmetry symmetry)
    {
        // Example: library C becomes SymmetricTo360, and ToPhotometrySuite turns it back into C.
        // An unlisted value becomes D, so its original value is lost on a round trip.
        return symmetry switch
        {
            PhotometrySuite.Enums.LdtSymmetry.D => LdtSymmetry.D,
            PhotometrySuite.Enums.LdtSymmetry.C => LdtSymmetry.SymmetricTo360,
            PhotometrySuite.Enums.LdtSymmetry.B => LdtSymmetry.B,
            PhotometrySuite.Enums.LdtSymmetry.C2 => LdtSymmetry.C2,
            PhotometrySuite.Enums.LdtSymmetry.C4 => LdtSymmetry.C4,
            _ => LdtSymmetry.D,
        };
    }

    /// <summary>
    /// This method has no this modifier, unlike the other three, so it must be called as
    /// PhotometrySuiteConverter.ToUnifiedLuminaireData(value). It shares its name with the symmetry
    /// overload and is picked by parameter type.
    /// </summary>
    public static InterpolationType ToUnifiedLuminaireData(PhotometrySuite.Enums.InterpolationType interpolationType)
    {
        return interpolationType switch
        {
            PhotometrySuite.Enums.InterpolationType.Linear => InterpolationType.Linear,
            PhotometrySuite.Enums.InterpolationType.CubicSpline => InterpolationType.CubicSpline,
            _ => InterpolationType.Linear,
        };
    }
    // PhotometrySuite LdtSymmetry converters
    public static PhotometrySuite.Enums.LdtSymmetry ToPhotometrySuite(this LdtSymmetry symmetry)
    {
        // Inverse of the symmetry mapping above: for each listed member, this method and that one
        // round-trip to the starting value.
        return symmetry switch
        {
            LdtSymmetry.D => PhotometrySuite.Enums.LdtSymmetry.D,
            LdtSymmetry.SymmetricTo360 => PhotometrySuite.Enums.LdtSymmetry.C,
            LdtSymmetry.B => PhotometrySuite.Enums.LdtSymmetry.B,
            LdtSymmetry.C2 => PhotometrySuite.Enums.LdtSymmetry.C2,
            LdtSymmetry.C4 => PhotometrySuite.Enums.LdtSymmetry.C4,
            // Fallback
            _ => PhotometrySuite.Enums.LdtSymmetry.D
        };
    }

    public static PhotometrySuite.Enums.InterpolationType ToPhotometrySuite(this InterpolationType interpolationType)
    {
        return interpolationType switch
        {
            InterpolationType.Linear => PhotometrySuite.Enums.InterpolationType.Linear,
            InterpolationType.CubicSpline => PhotometrySuite.Enums.InterpolationType.CubicSpline,
            // Fallback
            _ => PhotometrySuite.Enums.InterpolationType.Linear
        };
    }
}
