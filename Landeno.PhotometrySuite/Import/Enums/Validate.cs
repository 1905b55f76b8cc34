namespace Landeno.PhotometrySuite.Import.Enums;

/// <summary>
/// Checks a parser runs beyond reading the file; the callers ask for none.
/// </summary>
public enum Validate
{
    None,
}
