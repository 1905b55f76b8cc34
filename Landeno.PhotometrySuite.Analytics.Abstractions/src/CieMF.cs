/*
 * Four selector enums that ICieMfCalculatorForIndoor and ICieMfCalculatorForOutdoor take as lookup
 * inputs. An unset value of each enum equals its first member.
 */
namespace Landeno.PhotometrySuite.Analytics.Abstractions;

public enum CieMfEnvironmentConditions
{
    VeryClean,
    Clean,
    Normal,
    Dirty
}

public enum CieMfLampType
{
    /// <summary>
    /// This member comes first, so an uninitialised CieMfLampType reads as UndefinedLampType.
    /// </summary>
    UndefinedLampType,
    ManufacturerDefinedLampType,
    Incandescent,
    Halogen,
    FluorescentTriPhosphorElectronicBallast,
    FluorescentTriPhosphorLowLossBallast,
    FluorescentHaloPhosphate,
    CompactFluorescent,
    Mercury,
    MetalHalide,
    CeramicMetalHalide,
    HighPressureSodium,
    LightEmittingDiode,
    LowPressureSodium
}

public enum CieMfLuminaireType
{
    BareBatten,
    OpenTopHousing,
    ClosedTopHousing,
    EnclosedIP2X,
    DustProofIP5X,
    IndirectUplight,
    AirHandlingForcedVentilated,
    IP6X
}

public enum CieMfPollutionCategory {
    Low,
    Medium,
    High
}
