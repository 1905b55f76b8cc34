namespace Landeno.Datahub.Telemetry.Tracking;

public enum UserOperatingSystem
{
    /// <summary>
    /// This is the enum's default value. GetUserOperatingSystem returns it for a platform that has
    /// no member here, such as macOS.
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
