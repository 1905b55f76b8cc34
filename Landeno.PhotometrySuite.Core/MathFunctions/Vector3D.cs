namespace Landeno.PhotometrySuite.Core.MathFunctions;

/// <summary>
/// A 3D vector or point. A struct, so <c>v = Vector3D.Zero; v.X = 1;</c> changes only the copy.
/// </summary>
public struct Vector3D
{
    public Vector3D(double x, double y, double z)
    {
        X = x;
        Y = y;
        Z = z;
    }

    public double X { get; set; }

    public double Y { get; set; }

    public double Z { get; set; }

    public static Vector3D Zero => new(0, 0, 0);

    public static Vector3D ZAxis => new(0, 0, 1);

    public readonly double GetLength() => Math.Sqrt(X * X + Y * Y + Z * Z);

    /// <summary>The vector scaled to length 1; the zero vector stays zero.</summary>
    public static Vector3D Normalize(Vector3D v)
    {
        double length = v.GetLength();
        return length == 0 ? v : new Vector3D(v.X / length, v.Y / length, v.Z / length);
    }

    public static Vector3D operator +(Vector3D a, Vector3D b) => new(a.X + b.X, a.Y + b.Y, a.Z + b.Z);

    public static Vector3D operator -(Vector3D a, Vector3D b) => new(a.X - b.X, a.Y - b.Y, a.Z - b.Z);

    public static Vector3D operator *(Vector3D a, double f) => new(a.X * f, a.Y * f, a.Z * f);

    /// <summary>Dot product.</summary>
    public static double operator *(Vector3D a, Vector3D b) => a.X * b.X + a.Y * b.Y + a.Z * b.Z;

    /// <summary>Cross product.</summary>
    public static Vector3D operator %(Vector3D a, Vector3D b) =>
        new(a.Y * b.Z - a.Z * b.Y, a.Z * b.X - a.X * b.Z, a.X * b.Y - a.Y * b.X);
}
