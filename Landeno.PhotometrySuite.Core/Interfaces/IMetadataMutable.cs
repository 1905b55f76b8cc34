/*
 * Redeclares three inherited metadata properties with setters, hiding the read-only ones through
 * new.
 */
namespace Landeno.PhotometrySuite.Core.Interfaces;

public interface IMetadataMutable : IMetadataImmutable
{
    new string ReportNumber { get; set; }

    new string Filename { get; set; }

    new double Tilt { get; set; }
}
