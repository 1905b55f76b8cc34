/*
 * Read-only outcome of a calculator query that pairs both arrangements with new and maintained
 * illuminance values.
 */
using Landeno.PhotometrySuite.Analytics.Abstractions.Sensors;

namespace Landeno.PhotometrySuite.Analytics.Abstractions;

public interface IUtilizationGridResult
{
    IFieldArrangement Arrangement { get; }
    ISensorFieldArrangement SensorFieldArrangement { get; }
    double IlluminanceNewValue { get; }
    double IlluminanceMaintenanceValue { get; }
}
