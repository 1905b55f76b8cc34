/*
 * Non-negative int wrapper built only through the implicit conversion; a negative value throws
 * ArgumentOutOfRangeException, while zero and the default value are allowed.
 */
namespace Landeno.PhotometrySuite.Analytics.Abstractions;

public struct IntPositive
{
    private readonly int _value;

    private IntPositive(int value)
    {
        _value = value < 0 ? throw new ArgumentOutOfRangeException() : value;
    }

    public static implicit operator IntPositive(int value) => new(value);

    public static implicit operator int(IntPositive value) => value._value;

    public override string ToString() => $"{_value}";
}
