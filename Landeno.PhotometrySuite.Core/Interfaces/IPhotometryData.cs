namespace Landeno.PhotometrySuite.Core.Interfaces;

/// <summary>
/// A photometry: one model read through ReadModel and changed through ChangeModel, and the
/// calculations on its first light-emitting object (LEO). Sizes are in mm.
/// </summary>
public interface IPhotometryData
{
    IPhotometryModelImmutable ReadModel { get; }

    IPhotometryModelMutable ChangeModel { get; }

    IPhotometryCalculations Calculations { get; }

    double LeoWidth { get; }

    double LeoLength { get; }

    double LuminaireLength { get; }

    double LuminaireWidth { get; }
}
