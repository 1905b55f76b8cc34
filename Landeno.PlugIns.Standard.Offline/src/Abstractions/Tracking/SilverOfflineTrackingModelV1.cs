using Landeno.Datahub.Telemetry.Tracking;
using Landeno.PlugIns.Backend.Configuration;

namespace Landeno.PlugIns.Standard.Offline.Abstractions.Tracking;

/// <summary>
/// The tracking record of one session of the offline catalogue (first layout). The tracker sends
/// all its public properties as JSON.
/// </summary>
public class SilverOfflineTrackingModelV1 : Tracker
{
    public LocalizedConfiguration? LocalizedConfiguration { get; set; }
    public string? CustomInstanceId { get; set; }
    public string? RalnerenInstanceId { get; set; }
    public IdentifierSwitch? IdentifierSwitch { get; set; }
}
