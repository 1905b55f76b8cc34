/*
 * Settable metadata whose strings start empty instead of null; Tilt starts at 0.
 */
using Landeno.PhotometrySuite.Core.Interfaces;

namespace Landeno.PhotometrySuite.Core.Models;

public class Metadata : IMetadataMutable
{
    public string ReportNumber { get; set; } = "";

    public string Filename { get; set; } = "";

    public double Tilt { get; set; }
}
