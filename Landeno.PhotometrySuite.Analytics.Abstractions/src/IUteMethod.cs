/*
 * Try pattern: the returned flag says whether the out classification was produced.
 */
using Landeno.PhotometrySuite.Core.Interfaces;

namespace Landeno.PhotometrySuite.Analytics.Abstractions;

public interface IUteMethod
{
    bool TryGetUTEClass(IPhotometryData data, out string classification);
}
