/*
 * Wraps photometry data with a subdivision count and a chosen Dimension. The one-argument
 * constructor uses 0 and Dimension.X.
 */
using Landeno.PhotometrySuite.Core.Interfaces;

namespace Landeno.PhotometrySuite.Analytics.Abstractions;

public struct PhotometryDataInfo
{
    public PhotometryDataInfo(IPhotometryData photometryData) : this(photometryData, 0, Dimension.X)
    {
    }

    public PhotometryDataInfo(IPhotometryData photometryData, int numSubdivisions, Dimension idxMaxDimension)
    {
        PhotometryData = photometryData;
        // Leo is read once here, as the first of ReadModel.Leos or its default when that list is
        // empty. Assigning PhotometryData later does not refresh it.
        Leo = photometryData.ReadModel.Leos.FirstOrDefault();
        NumSubdivisions = numSubdivisions;
        IdxMaxDimension = idxMaxDimension;
    }

    public IPhotometryData PhotometryData { get; set; }

    public ILightEmittingObjectImmutable Leo { get; set; }

    public int NumSubdivisions { get; set; }

    public Dimension IdxMaxDimension { get; set; }

    public enum Dimension
    {
        X,
        Y
    }
}
