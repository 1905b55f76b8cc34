/*
 * Describes a placed set of sensors: their data, an origin, a settable count beside a read-only
 * maximum, and settable positions.
 */
using Landeno.PhotometrySuite.Core.Calculation;
using Landeno.PhotometrySuite.Core.MathFunctions;

namespace Landeno.PhotometrySuite.Analytics.Abstractions.Sensors
{
    public interface ISensorArrangement
    {
        SensorData SensorData { get; }
        Point3D Origin { get; }
        public int SensorCount { get; set; }

        public int MaxSensorCount { get; }
        public ProductPosition[] SensorPositions { get; set; }
    }
}
