/*
 * Wraps a double that must not be negative. The implicit conversion from double is the only way to
 * build one, and a negative input throws ArgumentOutOfRangeException.
 */
namespace Landeno.PhotometrySuite.Analytics.Abstractions;

public struct DoublePositive
{
    private readonly double _value;

    private DoublePositive(double value)
    {
        // Zero is accepted. NaN also passes, because NaN < 0 is false.
        _value = value < 0 ? throw new ArgumentOutOfRangeException() : value;
    }

    public static implicit operator DoublePositive(double value) => new(value);

    public static implicit operator double(DoublePositive value) => value._value;

    public override string ToString() => $"{_value}";
}
