/*
 * Readonly pair of maximum line-of-sight distances, one for Zigbee and one for BLE, nested in
 * SensorData.
 */
namespace Landeno.PhotometrySuite.Analytics.Abstractions.Sensors;

public readonly struct CommunicationDistance(double maxZigbeeLineOfSight, double maxBleLineOfSight)
{
    public double MaxZigbeeLineOfSight { get; } = maxZigbeeLineOfSight;

    public double MaxBleLineOfSight { get; } = maxBleLineOfSight;
}
