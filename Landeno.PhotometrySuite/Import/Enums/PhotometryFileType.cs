/*
 * Photometry formats a detector reports; Unknown is 0, the default value.
 */
namespace Landeno.PhotometrySuite.Import.Enums;

public enum PhotometryFileType
{
    [Obsolete("Only a failed detection reports Unknown; test for the known types.")]
    Unknown,
    Eulumdat,
    Eulumdat2,
    Ies,
    CibseTm14,
    Ltli,
}
