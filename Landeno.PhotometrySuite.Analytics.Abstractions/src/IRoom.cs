using Landeno.PhotometrySuite.Core.Infrastructure;
using Landeno.PhotometrySuite.Core.MathFunctions;

namespace Landeno.PhotometrySuite.Analytics.Abstractions;

public interface IRoom
{
    double Length { get; }

    double Width { get; }

    double Height { get; }

    double BorderAreaLength { get; }

    double BorderAreaWidth { get; }

    double Area { get; }

    Point3D Origin { get; }

    double WorkplaneHeight { get; }

    double SuspensionHeight { get; }

    double HeightBetweenWpAndSuspension { get; }

    double ReflectionCeiling { get; }

    double ReflectionWalls { get; }

    double ReflectionFrieze { get; }

    /// <summary>
    /// Kept apart from ReflectionWorkplane, which can differ once UseRhoEffectiveForWorkplane is
    /// set.
    /// </summary>
    double OriginalReflectionWorkplane { get; }

    double ReflectionWorkplane { get; }

    bool UseRhoEffectiveForWorkplane { get; set; }

    double ExistingIlluminanceNew { get; set; }

    double ExisitingIlluminanceMaintenance { get; set; }

    /// <summary>
    /// Dimensions change only through these setters, not through property setters.
    /// </summary>
    void SetSuspensionHeight(double suspensionHeight);

    void SetRoomLength(double roomLength);

    void SetRoomWidth(double roomWidth);

    void SetRoomHeight(double roomHeight);

    void SetBorderAreaLength(double borderAreaLength);

    void SetBorderAreaWidth(double borderAreaWidth);

    double GetSuspensionRatio();

    double GetCie52RoomIndex();

    /// <summary>
    /// The workplane reflectance is set separately from SetReflectionValues.
    /// </summary>
    void SetReflectionWorkplane(double value);

    /// <summary>
    /// Sets reflection values for ceiling, walls and floor.
    /// Use this if color of ceiling, walls or floor has been changed.
    /// </summary>
    /// <param name="reflectionCeiling">Reflection in percent</param>
    /// <param name="reflectionWalls">Reflection in percent</param>
    /// <param name="reflectionFloor">Reflection in percent</param>
    void SetReflectionValues(double reflectionCeiling, double reflectionWalls, double reflectionFloor);

    /// <summary>
    /// Raised with a bool payload when dependent results need recalculating.
    /// </summary>
    event EventHandler<ValueEventArgs<bool>> NeedToBeRecalculated;
}
