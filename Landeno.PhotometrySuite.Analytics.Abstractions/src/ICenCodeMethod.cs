/*
 * Try pattern: the returned flag says whether the out code was produced.
 */
using Landeno.PhotometrySuite.Core.Interfaces;

namespace Landeno.PhotometrySuite.Analytics.Abstractions;

public interface ICenCodeMethod
{
    bool TryGetCode(IPhotometryData data, out string code);
}
