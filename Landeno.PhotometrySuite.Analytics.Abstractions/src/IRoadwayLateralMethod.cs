/*
 * Two bool-returning checks that fill Longitudinal and Transverse classes through out parameters.
 */
using Landeno.PhotometrySuite.Core.Interfaces;

namespace Landeno.PhotometrySuite.Analytics.Abstractions;

public interface IRoadwayLateralMethod
{
    bool GetLrlClassification(IPhotometryData data, out Longitudinal longitudinal);

    bool GetTrlClassification(IPhotometryData data, out Transverse transverse);
}
