/*
 * Extends the sensor arrangement with field dimensions, separate sensor and field rotations in
 * degrees, and settable counts along length and width.
 */
namespace Landeno.PhotometrySuite.Analytics.Abstractions.Sensors
{
    public interface ISensorFieldArrangement : ISensorArrangement
    {
        double ArrangementLength { get; }
        double ArrangementWidth { get; }
        double SensorRotationInDegree { get; }
        double ArrangementRotationInDegree { get; }
        int SensorCountInLength { get; set; }
        int SensorCountInWidth { get; set; }
    }
}
