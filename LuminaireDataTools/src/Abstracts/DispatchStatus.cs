namespace LuminaireDataTools.Abstracts;

/// <summary>
/// Describes outcome of a product dispatch or file import attempt.
/// </summary>
public enum DispatchStatus
{
    /// <summary>
    /// Failed is the first member with value 0, so a default-initialized status reads as Failed.
    /// </summary>
    Failed,
    NoProduct,
    InvalidProduct,
    Sent,
    RalnerenNotRunning,
    Added
}
