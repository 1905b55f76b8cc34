/*
 * Maps the running platform to a UserOperatingSystem value. Linux, Android and iOS are checked
 * first, and Windows releases are then told apart by version number.
 */
using System.ComponentModel;

namespace Landeno.Datahub.Telemetry.Tracking;

public static class OperatingSystemInfoAccess
{
    /// <summary>
    /// Windows goes through the version checks; any other platform than Linux, Android and iOS,
    /// such as macOS, is None.
    /// </summary>
    public static UserOperatingSystem GetUserOperatingSystem()
    {
        if (OperatingSystem.IsLinux()) return UserOperatingSystem.Linux;
        if (OperatingSystem.IsAndroid()) return UserOperatingSystem.Android;
        if (OperatingSystem.IsIOS()) return UserOperatingSystem.IOS;
        if (!OperatingSystem.IsWindows()) return UserOperatingSystem.None;

        var version = Environment.OSVersion.Version;
        // Windows 10 and 11 both report major version 10, and build 22000 is where 11 starts.
        // Build 19045 gives Windows10 and build 22631 gives Windows11.
        if (version.Major == 10)
        {
            return version.Build < 22000
                ? UserOperatingSystem.Windows10
                : UserOperatingSystem.Windows11;
        }
        if (version is { Major: 6, Minor: 1 })
        {
            return UserOperatingSystem.Windows7;
        }
        if (version is { Major: 6, Minor: 2 })
        {
            return UserOperatingSystem.Windows8;
        }
        // Any other Windows version, such as 6.3, ends here with an exception instead of a value.
        throw new InvalidEnumArgumentException($"Unknown Windows Version: {version}");
    }
}
