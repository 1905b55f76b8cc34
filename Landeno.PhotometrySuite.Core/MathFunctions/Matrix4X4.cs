namespace Landeno.PhotometrySuite.Core.MathFunctions;

/// <summary>
/// Rotations of points about an axis through a centre (right-handed, angle in radians).
/// </summary>
public static class Matrix4X4
{
    public static void Rotate(Vector3D center, Vector3D axis, double angleRad, List<Vector3D> points)
    {
        for (int i = 0; i < points.Count; i++)
        {
            Vector3D p = points[i];
            Rotate(center, axis, angleRad, ref p);
            points[i] = p;
        }
    }

    /// <summary>Rodrigues' formula: v' = v cos + (k × v) sin + k (k · v)(1 − cos), v relative to the centre.</summary>
    public static void Rotate(Vector3D center, Vector3D axis, double angleRad, ref Vector3D point)
    {
        Vector3D k = Vector3D.Normalize(axis);
        Vector3D v = point - center;
        double cos = Math.Cos(angleRad);
        double sin = Math.Sin(angleRad);
        point = center + v * cos + (k % v) * sin + k * ((k * v) * (1 - cos));
    }
}
