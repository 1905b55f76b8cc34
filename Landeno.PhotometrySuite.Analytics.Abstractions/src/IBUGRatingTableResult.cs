/*
 * Read-only outcome of IBugRatingMethod: rating text, cutoff type, lateral classes and
 * per-solid-angle flux results.
 */
namespace Landeno.PhotometrySuite.Analytics.Abstractions;

public interface IBUGRatingTableResult
{
    string BUGRating { get; }

    CutoffType CutoffType { get; }

    Transverse Transverse { get; }

    Longitudinal Longitudinal { get; }

    IList<SolidAngleResult> SolidAngleResults { get; }
}
