/*
 * Try pattern: the returned flag says whether the out table was filled.
 */
using Landeno.PhotometrySuite.Core.Interfaces;

namespace Landeno.PhotometrySuite.Analytics.Abstractions;

public interface IBugRatingMethod
{
    bool TryGetTable(IPhotometryData data, out IBUGRatingTableResult tableResult);
}
