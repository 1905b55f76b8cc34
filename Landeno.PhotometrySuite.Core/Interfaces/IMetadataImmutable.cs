namespace Landeno.PhotometrySuite.Core.Interfaces;

/// <summary>
/// Where a photometry comes from: measurement report, file name, tilt during measurement (degrees).
/// </summary>
public interface IMetadataImmutable
{
    string ReportNumber { get; }

    string Filename { get; }

    double Tilt { get; }
}
