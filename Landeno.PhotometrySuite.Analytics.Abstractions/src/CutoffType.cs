/*
 * Cutoff categories; Undefined comes first and is the default value.
 */
namespace Landeno.PhotometrySuite.Analytics.Abstractions;

public enum CutoffType
{
    Undefined,
    FullCutoff,
    Cutoff,
    Semicutoff,
    Noncutoff
}
