/*
 * Try pattern: the returned flag says whether the out classification was produced.
 */
using Landeno.PhotometrySuite.Core.Interfaces;

namespace Landeno.PhotometrySuite.Analytics.Abstractions;

public interface ICibseMethod
{
    bool TryGetBZClass(IPhotometryData data, out string classification);
}
