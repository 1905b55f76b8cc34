namespace Landeno.PhotometrySuite.Analytics.Abstractions;

/// <summary>
/// Transverse and longitudinal classes reported by the roadway method and BUG rating results.
/// </summary>
public enum Transverse {
    N1,
    N2,
    N3,
    N4,
    N5,
    N6,
    N7,
    N8,
    N9,
    N10,
    N11,
    N12
}

public enum Longitudinal {
    L0p2,
    L0p5,
    L1,
    L2,
    L3,
    L4,
    L5,
}

public enum OutdoorLuminaireClassificationNEMA
{
    I,
    II,
    III,
    IV,
    V
}
