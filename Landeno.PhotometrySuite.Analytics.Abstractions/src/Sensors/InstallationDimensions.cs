/*
 * Readonly outer size of a sensor (length, width, height) plus cut-out length and width, nested in
 * SensorData; no value is checked.
 */
namespace Landeno.PhotometrySuite.Analytics.Abstractions.Sensors;

public readonly struct InstallationDimensions(
    double length,
    double width,
    double height,
    double cutOutLength,
    double cutOutWidth)
{
    public double Length { get; } = length;
    public double Width { get; } = width;
    public double Height { get; } = height;
    public double CutOutLength { get; } = cutOutLength;
    public double CutOutWidth { get; } = cutOutWidth;
}
