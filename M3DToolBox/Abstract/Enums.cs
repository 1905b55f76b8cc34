/*
 * Holds the 2D outline shapes a light-emitting object can have.
 */
namespace M3DToolBox.Abstract.Enums;

/// <summary>
/// The second field of an M3D Leo line must spell a member name in matching case.
/// </summary>
public enum Shape2D
{
    Rectangle,
    Line
}
