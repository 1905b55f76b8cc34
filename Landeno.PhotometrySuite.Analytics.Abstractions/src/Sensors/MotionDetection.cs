/*
 * Readonly detection settings nested in SensorData: the ceiling height they apply to, a
 * DetectionAreaShape, and the area length and width.
 */
namespace Landeno.PhotometrySuite.Analytics.Abstractions.Sensors;

public readonly struct MotionDetection(
    double ceilingHeight,
    DetectionAreaShape shape,
    double detectionAreaLength,
    double detectionAreaWidth)
{
    public double CeilingHeight { get; } = ceilingHeight;

    public DetectionAreaShape Shape { get; } = shape;

    public double DetectionAreaLength { get; } = detectionAreaLength;

    public double DetectionAreaWidth { get; } = detectionAreaWidth;
}
