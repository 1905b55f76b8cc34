/*
 * Fixed table sizes: 95 entries equals 19 dimensions times 5 reflections.
 */
namespace Landeno.PhotometrySuite.Analytics.Abstractions;

public struct UgrTableSize
{
    public int CountOfUgrEntries => 95;

    public int CountOfDimensions => 19;

    public int CountOfReflections => 5;
}
