namespace Landeno.PhotometrySuite.Core.Interfaces;

/// <summary>
/// A table of values over C and γ angles, handed to the light-distribution data-table dimensions
/// calculator together with the photometry.
/// </summary>
public interface IValueTable
{
}
