using Landeno.PhotometrySuite.Core.Infrastructure;
using Landeno.PhotometrySuite.Core.MathFunctions;

namespace Landeno.PhotometrySuite.Analytics.Abstractions;

/// <summary>
/// GetEnergyEfficiencyClass returns void, so its results are read from these properties afterwards.
/// </summary>
public interface IEnergyEfficiencyMethod
{
    double Pref { get; }

    /// <summary>
    /// Total output luminous flux of light sources
    /// </summary>
    double PhiUse { get; }

    /// <summary>
    /// Effective Power of the lamp based upon the defined source luminous flux
    /// </summary>
    double EffectivePower { get; }

    /// <summary>
    /// Annual energy consumption (For individual sources) in kWh
    /// </summary>
    double EnergyConsumption { get; }
    
    /// <summary>
    /// Energy Efficiency Index (EEI) of light sources and luminaires
    /// </summary>
    double EnergyEfficiencyIndex { get; }
    
    string EnergyEfficiencyClass { get; }
    
    LampModel LampModel { get; }
    
    SpherePoint3D ConeDirection { get; }
    
    /// <summary>
    /// Step counts and progress are reported as int values through ValueEventArgs.
    /// </summary>
    event EventHandler<ValueEventArgs<int>> StepCountChanged;
    
    event EventHandler<ValueEventArgs<int>> ProgressChanged;

    /// <summary>
    /// The effective power is passed in explicitly rather than taken from EffectivePower.
    /// </summary>
    void GetEnergyEfficiencyClass(
        LampType lampType,
        double effectivePower,
        bool isIncandescentLamp,
        bool useForAccentLighting);
}
