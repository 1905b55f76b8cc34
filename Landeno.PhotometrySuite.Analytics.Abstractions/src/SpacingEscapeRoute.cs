/*
 * Mutable pair of escape-route distances: luminaire to luminaire and wall to luminaire.
 */
namespace Landeno.PhotometrySuite.Analytics.Abstractions;

public struct SpacingEscapeRoute(double distanceLuminaireToLuminaire, double distanceWallToLuminaire)
{
    public double DistanceLuminaireToLuminaire { get; set; } = distanceLuminaireToLuminaire;

    public double DistanceWallToLuminaire { get; set; } = distanceWallToLuminaire;
}
