/*
 * Declares the enumerations used across the analytics abstractions: luminaire classifications,
 * longitudinal and transverse categories, B, U and G rating steps, reflectance sets, room size
 * codes, solid-angle zones, maintenance-factor inputs, and lamp, spacing and view settings.
 * Members without explicit values are numbered from zero, so each enum's first member is its
 * default.
 */
namespace Landeno.PhotometrySuite.Analytics.Abstractions;

/// <summary>
/// Undefined is 0, so an unset field of this type reads as Undefined rather than as a real beam
/// type.
/// </summary>
public enum OutdoorLuminaireClassificationNEMA
{
    Undefined,
    BeamType1,
    BeamType2,
    BeamType3,
    BeamType4,
    BeamType5,
    BeamType6,
    BeamType7,
    I,
    II,
    III,
    IV,
    V
}

/// <summary>
/// Type* and L* members share one sequence, so TypeVS is 6 and L0p2 is 7.
/// </summary>
public enum Longitudinal
{
    Undefined,
    TypeI,
    TypeII,
    TypeIII,
    TypeIV,
    TypeV,
    TypeVS,
    L0p2,
    L0p5,
    L1,
    L2,
    L3,
    L4,
    L5
}

public enum Transverse
{
    Undefined,
    VeryShort,
    Short,
    Medium,
    Long,
    VeryLong,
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

/// <summary>
/// Three groups of six in one sequence: B0 to B5 are 0 to 5, U0 to U5 are 6 to 11 and G0 to G5 are
/// 12 to 17. A step within a group is the value minus the group's first member, e.g. U3 is 9 - 6 =
/// 3.
/// </summary>
public enum Rating
{
    B0, B1, B2, B3, B4, B5,
    U0, U1, U2, U3, U4, U5,
    G0, G1, G2, G3, G4, G5
}

public enum Reflection
{
    Rho705020,
    Rho703020,
    Rho505020,
    Rho503020,
    Rho303020
}

/// <summary>
/// The values are not consecutive: H2 = 0, H4 = 6, H8 = 12 and H12 = 2 * 6 + 4 = 16.
/// </summary>
public enum RoomSizeX
{
    H2 = 00,
    H4 = 0 + 1 * 6 + 0,
    H8 = 0 + 2 * 6 + 0,
    H12 = 0 + 2 * 6 + 4
}

/// <summary>
/// Consecutive values, from H2 = 0 to H12 = 5.
/// </summary>
public enum RoomSizeY
{
    H2 = 00,
    H3 = 0 + 1,
    H4 = 0 + 2,
    H6 = 0 + 3,
    H8 = 0 + 4,
    H12 = 0 + 5
}

public enum SolidAngleType
{
    FL,
    FM,
    FH,
    FVH,
    FTotal,
    BL,
    BM,
    BH,
    BVH,
    BTotal,
    UL,
    UH,
    UTotal,
    DownwardSS,
    DownwardHS,
    UpwardSS,
    UpwardHS,
    Down,
    Torward,
    Backlight,
    Up
}

public enum JiegMfEnvironment
{
    Good,
    Normal,
    Bad,
    T1C1,
    T1C2,
    T1C3,
    T1C4,
    T2C1,
    T2C2,
    T2C3,
    T2C4
}

public enum JiegMfLampType
{
    UndefinedLampType,
    LEDL70_40,
    LEDL70_60,
    HighPressureSodiumLampNH,
    MercuryFluorescentLampHF,
    MetalHalideLampML,
    MetalHalideLampM,
    CompactSelfBallastedFluorescentLampEFA,
    CompactFluorescentLampFHT,
    FluorescentLampFLR,
    FluorescentLampFHF,
    KryptonIncandescentLampLDS,
    TungstenHalogenLampJD,
    IncandescentLampLW,
    QR,
    T26,
    T16,
    T38,
    TC,
    HID,
    Incandescent,
    LED
}

public enum JiegMfLifetime
{
    H10000,
    H20000,
    H40000,
    H60000,
    OneThousand,
    FourTeenThousand,
    TwentyFourThousand,
    ThirtyFiveThousand,
    FourtyFiveThousand,
    SixtyThousand,
    EightyThousand
}

public enum JiegMfLuminaireType
{
    BaredLamp,
    BottomOpened,
    SimplePlainPrimitive,
    Complete,
    LA1,
    LA2,
    LA3,
    LA4,
    LW11,
    LW21,
    LW31,
    LW41,
    LW5,
    C1,
    C2
}

public enum LampModel
{
    NotFocused,
    FocusedTight,
    FocusedWide
}

public enum LampType
{
    None,
    T1,
    T2,
    T3,
    T4,
    T5,
    T6
}

public enum LuminaireDistance
{
    S1,
    S15,
    S2
}

public enum ViewDirection
{
    Crosswise,
    Endwise,
    LengthWise
}
