namespace Landeno.Datahub.Telemetry.Tracking;

public enum UserOperatingSystem
{
    /// <summary>
    /// This is the enum's default value. GetUserOperatingSystem never returns it.
    /// </summary>
    None,
    Linux,
    Android,
    IOS,
    Windows7,
    Windows8,
    Windows10,
    Windows11
}
