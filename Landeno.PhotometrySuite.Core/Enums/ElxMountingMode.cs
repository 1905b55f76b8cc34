/*
 * Declares an enum with no named values; its default is zero.
 */
namespace Landeno.PhotometrySuite.Core.Enums;

public enum ElxMountingMode
{
}
