namespace Landeno.PlugIns.Standard.Offline.Abstractions.Tracking;

/// <summary>
/// A change of the id this installation is tracked under since an earlier session, as
/// App.DetectIdentifierSwitch finds it; it goes into the tracking record.
/// </summary>
public record IdentifierSwitch(
    string RalnerenInstanceId,
    IdentifierChange Change,
    string? CustomInstanceId,
    string? PreviousRalnerenInstanceId);

public enum IdentifierChange
{
    RalnerenToRalneren,
    CustomToRalneren,
    RalnerenToCustom
}
