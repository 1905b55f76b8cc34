namespace Landeno.PhotometrySuite.Core.Enums;

/// <summary>
/// Symmetry of a light distribution, in the order of the Eulumdat symmetry indicator Isym 0..4.
/// </summary>
public enum LdtSymmetry
{
    /// <summary>Isym 0: no symmetry, all C planes are given.</summary>
    D,

    /// <summary>Isym 1: rotationally symmetric about the vertical axis, one C plane.</summary>
    C,

    /// <summary>Isym 2: symmetric to the C0-C180 plane, planes C0..C180.</summary>
    B,

    /// <summary>Isym 3: symmetric to the C90-C270 plane, planes C270..C90.</summary>
    C2,

    /// <summary>Isym 4: symmetric to the C0-C180 and C90-C270 planes, planes C0..C90.</summary>
    C4,
}
