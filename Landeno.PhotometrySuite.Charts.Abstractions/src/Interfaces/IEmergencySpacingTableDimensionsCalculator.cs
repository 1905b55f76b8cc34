/*
 * Measures text extents under a TextStyle, returning the float-based Size2D from GfxBase.
 */
using System.Collections.Generic;
using Landeno.PhotometrySuite.Charts.Abstractions.GfxBase;
using Landeno.PhotometrySuite.Core.Models;
using Point2D = Landeno.PhotometrySuite.Charts.Abstractions.GfxBase.Point2D;

namespace Landeno.PhotometrySuite.Charts.Abstractions.Interfaces;

public interface IEmergencySpacingTableDimensionsCalculator
{
    GfxBase.Size2D GetBoundingBox(string value, TextStyle style);

    /// <summary>
    /// Returns one Size2D for a whole list of numbers.
    /// </summary>
    GfxBase.Size2D GetLargestBoundingBox(List<double> value, TextStyle style);
}
