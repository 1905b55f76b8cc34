namespace Landeno.PhotometrySuite.Core.MathFunctions;

/// <summary>
/// A local coordinate system: an origin and three axes, stored normalised.
/// </summary>
public class CoordSys3D
{
    private readonly Vector3D _axis1;
    private readonly Vector3D _axis2;
    private readonly Vector3D _axis3;

    public CoordSys3D(Vector3D origin, Vector3D axis1, Vector3D axis2, Vector3D axis3)
    {
        Origin = origin;
        _axis1 = Vector3D.Normalize(axis1);
        _axis2 = Vector3D.Normalize(axis2);
        _axis3 = Vector3D.Normalize(axis3);
    }

    public Vector3D Origin { get; }

    /// <summary>
    /// Components of a direction along the three axes. The callers pass directions, so the origin
    /// does not enter.
    /// </summary>
    public Vector3D TransformIntoMyCoordSys(Vector3D v) => new(v * _axis1, v * _axis2, v * _axis3);
}
