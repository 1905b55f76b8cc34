/*
 * Settable doubles that start at 0; no range is checked when set.
 */
namespace Landeno.PhotometrySuite.Core.Models;

public class SpacingTableInputParams
{
    public double EMinCenterLine { get; set; }

    public double EMinHalfWidth { get; set; }

    public double MaxDiversity { get; set; }

    public double EscapeRouteWidth { get; set; }
}
