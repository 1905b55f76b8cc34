/*
 * Settable room inputs: size, border areas, workplane height, reflections named Rho, origin, and a
 * floor flag; IRoom offers setter methods for these instead.
 */
using Landeno.PhotometrySuite.Core.MathFunctions;

namespace Landeno.PhotometrySuite.Analytics.Abstractions;

public interface IRoomParams
{
    double Length { get; set; }

    double Width { get; set; }

    double Height { get; set; }

    double BorderAreaLength { get; set; }

    double BorderAreaWidth { get; set; }

    double WorkplaneHeight { get; set; }

    double RhoCeiling { get; set; }

    double RhoWalls { get; set; }

    double RhoFloor { get; set; }

    Point3D Origin { get; set; }

    bool UseRhoEffectiveForFloor { get; set; }
}
