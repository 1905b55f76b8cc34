/*
 * Mutable set of five spacing distances computed by IEmergencySpacingTableMethod.CalculateEntry.
 * Its argument order (axial-wall, transverse-axial) differs from SpacingAntiPanic, so positional
 * calls must follow this list.
 */
namespace Landeno.PhotometrySuite.Analytics.Abstractions;

public struct SpacingTableEntry(double distanceAxialAxial,
    double distanceAxialWall,
    double distanceTransverseAxial,
    double distanceTransverseTransverse,
    double distanceWallTransverse)
{
    public double DistanceAxialAxial { get; set; } = distanceAxialAxial;

    public double DistanceAxialWall { get; set; } = distanceAxialWall;

    public double DistanceTransverseAxial { get; set; } = distanceTransverseAxial;

    public double DistanceTransverseTransverse { get; set; } = distanceTransverseTransverse;

    public double DistanceWallTransverse { get; set; } = distanceWallTransverse;

    public override string ToString()
    {
        // Each distance is printed to one decimal behind a two-letter tag, and the trailing
        // newline lets entries concatenate one per line.
        return $"AA  {DistanceAxialAxial:f1}  AW  {DistanceAxialWall:f1}  TA  {DistanceTransverseAxial:f1}  TT  {DistanceTransverseTransverse:f1}   WT  {DistanceWallTransverse:f1}\n";
    }
}
