/*
 * Outdoor counterpart of the indoor calculator, keyed by CieMfPollutionCategory instead of
 * environment conditions; negative intervals and burning times are rejected by DoublePositive and
 * IntPositive.
 */
namespace Landeno.PhotometrySuite.Analytics.Abstractions;

public interface ICieMfCalculatorForOutdoor : ICieMfCalculator
{
    double GetLmf(CieMfLuminaireType lumType, CieMfPollutionCategory pollution, DoublePositive interval);

    double GetUserDefinedLmf(double[] intervals, Dictionary<CieMfPollutionCategory, double[]> mfValues, CieMfPollutionCategory conditions, DoublePositive mfInterval);

    double GetLlmf(CieMfLampType lampType, IntPositive burningTime, bool immediateLampReplacement);

    double GetLsf(CieMfLampType lampType, IntPositive burningTime, CieMfPollutionCategory pollution, bool immediateLampReplacement);

    int GetLampSurvivalTime(CieMfLampType lampType);

    /// <summary>
    /// This GetRmf takes only a float interval and a pollution category.
    /// </summary>
    double GetRmf(float maintenanceInterval, CieMfPollutionCategory pollution);

    double GetBuildingOpeningPollutionFactor(CieMfPollutionCategory pollution, CieMfEnvironmentConditions environment);
}
