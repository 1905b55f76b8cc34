/*
 * Adds GetMfForOther, which takes the GetMfForLed inputs without a lifetime.
 */
namespace Landeno.PhotometrySuite.Analytics.Abstractions;

public interface IJiegMfCalculatorForIndoor : IJiegMfCalculator
{
    double GetMfForOther(JiegMfLuminaireType lumType, JiegMfLampType lampType, JiegMfEnvironment environment);
}
