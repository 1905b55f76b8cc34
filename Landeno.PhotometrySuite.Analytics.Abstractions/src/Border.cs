/*
 * Three axis options, numbered 0 to 2 in declaration order.
 */
namespace Landeno.PhotometrySuite.Analytics.Abstractions;

public enum Border
{
    XandY,
    Xonly,
    Yonly
}
