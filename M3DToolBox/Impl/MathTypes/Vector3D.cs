/*
 * A mutable three-component vector with a dot product, addition and a tolerant zero test; ToString
 * writes "X Y Z" in invariant culture and Parse reads that form back.
 */
using System.Globalization;

namespace M3DToolBox.Impl.MathTypes;

/// <summary>
/// A mutable 3D vector: callers set single components through the properties.
/// </summary>
public class Vector3D
{
    public Vector3D(double x, double y, double z)
    {
        X = x;
        Y = y;
        Z = z;
    }

    /// <summary>
    /// Copies the three values, so setting a component on the copy leaves the source unchanged.
    /// </summary>
    public Vector3D(Vector3D other) : this(other.X, other.Y, other.Z)
    {
    }

    public double X { get; set; }

    public double Y { get; set; }

    public double Z { get; set; }

    /// <summary>
    /// Each component is tested against the 1e-6 tolerance, so (5e-7, 0, 0) counts as zero.
    /// </summary>
    public bool IsZero() => X.ApproxZero() && Y.ApproxZero() && Z.ApproxZero();

    /// <summary>Dot product.</summary>
    public static double operator *(Vector3D a, Vector3D b) => a.X * b.X + a.Y * b.Y + a.Z * b.Z;

    public static Vector3D operator +(Vector3D a, Vector3D b) => new(a.X + b.X, a.Y + b.Y, a.Z + b.Z);

    /// <summary>"X Y Z" in invariant culture, the form <see cref="Parse"/> reads.</summary>
    public override string ToString() => string.Create(CultureInfo.InvariantCulture, $"{X} {Y} {Z}");

    public static Vector3D Parse(string text)
    {
        // Repeated spaces are skipped, so "1  2 3" gives three parts; tabs do not separate.
        var parts = text.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (parts.Length != 3)
        {
            throw new FormatException($"Expected three numbers: '{text}'");
        }

        return new Vector3D(Number(parts[0]), Number(parts[1]), Number(parts[2]));

        // Accepts exponents such as "1.5e-3" but no thousands separators; a bad number throws
        // FormatException.
        static double Number(string s) => double.Parse(s, NumberStyles.Float, CultureInfo.InvariantCulture);
    }
}
