/*
 * Adds to IArrangement the overall field size, the luminaire and field rotations in degrees, and
 * the counts along length and width.
 */
namespace Landeno.PhotometrySuite.Analytics.Abstractions;

public interface IFieldArrangement : IArrangement
{
    double ArrangementLength { get; }

    double ArrangementWidth { get; }

    double LuminaireRotationInDegree { get; }

    double ArrangementRotationInDegree { get; }

    int LuminaireCountInLength { get; }

    int LuminaireCountInWidth { get; }
}
