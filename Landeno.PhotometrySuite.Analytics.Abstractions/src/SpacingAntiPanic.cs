/*
 * Mutable set of four anti-panic distances. Because it is a struct, setting a property on a
 * returned copy leaves the source unchanged.
 */
namespace Landeno.PhotometrySuite.Analytics.Abstractions;

public struct SpacingAntiPanic(double distanceAxialAxial,
    double distanceBorderAxial,
    double distanceBorderTransverse,
    double distanceTransverseTransverse)
{
    public double DistanceAxialAxial { get; set; } = distanceAxialAxial;

    public double DistanceBorderAxial { get; set; } = distanceBorderAxial;

    public double DistanceBorderTransverse { get; set; } = distanceBorderTransverse;

    public double DistanceTransverseTransverse { get; set; } = distanceTransverseTransverse;
}
