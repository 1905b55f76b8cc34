/*
 * Immutable result of IEmergencySpacingTableMethodV2: four spacing distances together with the
 * light point height they belong to, so each element of a returned array identifies its own
 * height.
 */
namespace Landeno.PhotometrySuite.Analytics.Abstractions;

public readonly struct EmergencyDistances(double lightPointHeight, double distanceAxialAxial, double distanceBorderAxial, double distanceBorderTransverse, double distanceTransverseTransverse)
{
    public double LightPointHeight { get; } = lightPointHeight;
    public double DistanceAxialAxial { get; } = distanceAxialAxial;
    public double DistanceBorderAxial { get; } = distanceBorderAxial;
    public double DistanceBorderTransverse { get; } = distanceBorderTransverse;
    public double DistanceTransverseTransverse { get; } = distanceTransverseTransverse;
}
