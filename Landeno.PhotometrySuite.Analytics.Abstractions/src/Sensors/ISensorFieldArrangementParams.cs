/*
 * Mutable inputs for building a sensor field: size, sensor data, field and sensor rotations in
 * degrees, origin and a maximum sensor count.
 */
using Landeno.PhotometrySuite.Core.Interfaces;
using Landeno.PhotometrySuite.Core.MathFunctions;

namespace Landeno.PhotometrySuite.Analytics.Abstractions.Sensors
{
    public interface ISensorFieldArrangementParams
    {
        double Length { get; set; }
        double Width { get; set; }
        SensorData SensorData { get; set; }
        double FieldRotationInDegree { get; set; }
        double SensorRotationInDegree { get; set; }
        Point3D Origin { get; set; }
        public int MaxCountOfSensors { get; set; }
    }
}
