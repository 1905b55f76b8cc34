namespace Landeno.PhotometrySuite.Core.Interfaces;

/// <summary>
/// A photometry: the analytics methods read it through its read-only model.
/// </summary>
public interface IPhotometryData
{
    IPhotometryModelImmutable ReadModel { get; }
}
