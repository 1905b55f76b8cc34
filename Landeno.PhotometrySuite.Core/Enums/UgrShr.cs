namespace Landeno.PhotometrySuite.Core.Enums;

/// <summary>Space-to-height ratio of a UGR table; _0 is the ratio 0.</summary>
public enum UgrShr
{
    _0,
}
