/*
 * Try pattern returning a typed OutdoorLuminaireClassificationNEMA through the out parameter.
 */
using Landeno.PhotometrySuite.Core.Interfaces;

namespace Landeno.PhotometrySuite.Analytics.Abstractions;

public interface INemaMethod
{
    bool TryGetOutdoorNEMAClassification(IPhotometryData data, out OutdoorLuminaireClassificationNEMA classification);
}
