namespace Landeno.PhotometrySuite.Core.Enums;

/// <summary>
/// Type of a luminaire's light emission; the values are the Eulumdat type indicator Ityp.
/// </summary>
public enum LdtGeometry
{
    /// <summary>Ityp 0: point source without symmetry, or not stated.</summary>
    Other = 0,

    /// <summary>Ityp 1: point source, symmetric about the vertical axis (round).</summary>
    C_Plane_Circular = 1,

    /// <summary>Ityp 2: linear luminaire, its axis in the C90-C270 plane.</summary>
    LineC90 = 2,

    /// <summary>Ityp 3: point source with any other symmetry (rectangular).</summary>
    C_Plane_Rectangular = 3,

    /// <summary>Linear luminaire, its axis in the C0-C180 plane (Eulumdat has no Ityp for it; 4 is the next free value).</summary>
    LineC0 = 4,
}
