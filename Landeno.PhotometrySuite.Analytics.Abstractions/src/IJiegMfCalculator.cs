/*
 * Maintenance-factor lookups keyed by Jieg enums. GetLampChangingInterval is overloaded by lamp
 * type or lifetime, GetDurationTimeForLed lists lifetimes for a lamp type, and the user-defined
 * variant takes a table keyed by environment.
 */
namespace Landeno.PhotometrySuite.Analytics.Abstractions;

public interface IJiegMfCalculator
{
    double GetMfForLed(JiegMfLuminaireType lumType, JiegMfLampType lampType, JiegMfEnvironment environment, JiegMfLifetime mfLifetime);

    double GetUserDefinedMf(double[] intervals, Dictionary<JiegMfEnvironment, double[]> mfValues, JiegMfEnvironment conditions, DoublePositive mfInterval);

    int GetLampChangingInterval(JiegMfLampType lampType);

    int GetLampChangingInterval(JiegMfLifetime lifetime);

    IEnumerable<JiegMfLifetime> GetDurationTimeForLed(JiegMfLampType lampType);
}
