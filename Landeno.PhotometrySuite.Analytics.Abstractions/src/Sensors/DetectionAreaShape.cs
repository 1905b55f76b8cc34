/*
 * The two outline shapes a sensor detection area can take.
 */
using Landeno.PhotometrySuite.Core.MathFunctions;

namespace Landeno.PhotometrySuite.Analytics.Abstractions.Sensors
{
    public enum DetectionAreaShape
    {
        Circular,
        Rectangular
    }
}
