namespace Landeno.PhotometrySuite.Core.Enums;

/// <summary>
/// Decimals of numbers in a table: Zero writes whole numbers, DigitsElse the decimals the value
/// needs. DigitsElse comes first, so new Digits() (the UGR table's values) is DigitsElse.
/// </summary>
public enum Digits
{
    DigitsElse,
    Zero,
}
