using System.Collections.Generic;

namespace Landeno.PhotometrySuite.Charts.Abstractions.Models;

#pragma warning disable

/// <summary>
/// Calculation results for the glare rating. 
/// </summary>
public class GlareRatingCalcResult
{
    /// <summary>
    /// Initializes a new instance of the <see cref="GlareRatingCalcResult"/> class.
    /// </summary>
    /// <param name="glareRatingValues">The glare rating quadrant values.</param>
    /// <param name="directions">The directions of the quadrants.</param>
    /// <param name="maxValueIndex">The index over glareRatingValues of the maximum value found.  Used for labelling.</param>
    public GlareRatingCalcResult(IEnumerable<double> glareRatingValues, IEnumerable<double> directions, int maxValueIndex)
    {
        // The sequences are stored as given and not enumerated here, so a deferred query runs
        // again on each enumeration. MaxValueIndex is not checked against the number of values.
        GlareRatingValues = glareRatingValues;
        Directions = directions;
        MaxValueIndex = maxValueIndex;
    }

    /// <summary>
    /// Gets the glare rating quadrant values.
    /// </summary>
    public IEnumerable<double> GlareRatingValues { get; }

    /// <summary>
    /// Gets the directions of the quadrants.
    /// </summary>
    public IEnumerable<double> Directions { get; }

    /// <summary>
    /// Gets the index over glareRatingValues of the maximum value found. Used for labelling.
    /// </summary>
    public int MaxValueIndex { get; }
}
