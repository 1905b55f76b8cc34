/*
 * Base for both CIE calculators. The two user-defined lookups share one parameter list:
 * burning-time and value arrays, a count, a burning time and a replacement flag.
 */
namespace Landeno.PhotometrySuite.Analytics.Abstractions;

public interface ICieMfCalculator
{
    double GetUserDefinedLlmf(int[] burningTimes, double[] pValues, int nValues, int burningTime, bool immediateLampReplacement);

    double GetUserDefinedLsf(int[] burningTimes, double[] pValues, int nValues, int burningTime, bool immediateLampReplacement);
}
