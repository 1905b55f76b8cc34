/*
 * Indoor CIE maintenance calculations, keyed by CieMfLuminaireType, CieMfLampType and
 * CieMfEnvironmentConditions. Intervals and burning times are typed DoublePositive and
 * IntPositive, so a negative argument throws during the implicit conversion at the call site,
 * before any implementation runs.
 */
using Landeno.PhotometrySuite.Core.Interfaces;

namespace Landeno.PhotometrySuite.Analytics.Abstractions;

public interface ICieMfCalculatorForIndoor : ICieMfCalculator
{
    double GetLmf(CieMfLuminaireType lumType, CieMfEnvironmentConditions environment, DoublePositive interval);

    double GetUserDefinedLmf(double[] intervals, Dictionary<CieMfEnvironmentConditions, double[]> mfValues, CieMfEnvironmentConditions conditions, DoublePositive mfInterval);

    double GetLlmf(CieMfLampType lampType, IntPositive burningTime, bool immediateLampReplacement);

    double GetLsf(CieMfLampType lampType, IntPositive burningTime, CieMfEnvironmentConditions environment, bool immediateLampReplacement);

    int GetLampSurvivalTime(CieMfLampType lampType);

    /// <summary>
    /// Unlike the outdoor GetRmf, this one also takes room geometry, ceiling and wall reflection,
    /// environment and an ILightDistribution.
    /// </summary>
    double GetRmf(double roomHeight, double workPlaneHeight, double mountingHeight, double reflectionCeiling, double reflectionWalls, double maintenanceInterval, CieMfEnvironmentConditions envConditions, ILightDistribution ld);
}
