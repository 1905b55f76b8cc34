namespace Landeno.PhotometrySuite.Analytics.Abstractions;

/// <summary>
/// Used as dictionary keys for the user-defined tables in GetUserDefinedMf.
/// </summary>
public enum JiegMfEnvironment
{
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
    QR,
    T26,
    T16,
    T38,
    TC,
    HID,
    Incandescent,
    LED
}

/// <summary>
/// GetLampChangingInterval maps each lifetime to an interval.
/// </summary>
public enum JiegMfLifetime
{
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
