/*
 * UGR table input grids plus GetUgrTableResults, which yields IUgrTableResults.
 */
namespace Landeno.PhotometrySuite.Analytics.Abstractions;

public interface IUgrMethod
{
    int[,] Dimensions { get; }

    double[,] Reflections { get; }

    double[] DistanceFactor { get; }

    IUgrTableResults GetUgrTableResults();
}
