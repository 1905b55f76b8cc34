namespace Landeno.PhotometrySuite.Core.Enums;

/// <summary>
/// Which light output ratio (LOR) a photometry returns: the one its file declares or the one
/// integrated from its light distribution.
/// </summary>
public enum LorReturnMode
{
    /// <summary>The declared LOR when it matches the integrated one within the tolerance, else the integrated one.</summary>
    ReturnMatchingLor,

    /// <summary>The declared LOR as read, whatever it is (0 when the source declares none).</summary>
    ReturnAny,

    /// <summary>The declared LOR; the integrated one when none is declared.</summary>
    Fallback,
}
