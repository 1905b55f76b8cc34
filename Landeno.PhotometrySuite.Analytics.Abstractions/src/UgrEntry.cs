/*
 * One UGR table cell: the room sizes along X and Y, view direction, luminaire distance,
 * reflection, UGR value and variation.
 */
namespace Landeno.PhotometrySuite.Analytics.Abstractions;

public struct UgrEntry
{
    /// <summary>
    /// The argument order differs from the property order, since roomSizeY comes after reflection;
    /// positional calls must follow this list.
    /// </summary>
    public UgrEntry(RoomSizeX roomSizeX, 
            ViewDirection viewDirection,
            LuminaireDistance lumDistance,
            double reflection,
            RoomSizeY roomSizeY,
            double ugrValue,
            double variation)
    {
        RoomSizeX = roomSizeX;
        ViewDirection = viewDirection;
        LuminaireDistance = lumDistance;
        Reflection = reflection;
        RoomSizeY = roomSizeY;
        UgrValue = ugrValue;
        Variation = variation;
    }

    public RoomSizeX RoomSizeX { get; }

    public ViewDirection ViewDirection { get; }

    public LuminaireDistance LuminaireDistance { get; }

    public double Reflection { get; }

    public RoomSizeY RoomSizeY { get; }

    public double UgrValue { get; }

    public double Variation { get; }
}
