namespace Landeno.PhotometrySuite.Core.Models;

public struct LandenoColor
{
}
