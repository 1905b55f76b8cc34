/*
 * Reads installation and user details from the Windows registry and from a LoginCache.xml file
 * under the local application data folder. The registry getters go through GetString and GetInt,
 * which skip the registry on other platforms and return the fallback. The two login-cache getters
 * go through GetLoginCacheXmlInfo.
 */
using Microsoft.Win32;
using System;
using System.Runtime.InteropServices;
using System.IO;
using System.Xml.Linq;

namespace Landeno.Datahub.Telemetry.Tracking;

public static class RalnerenInfoAccess
{
    public const string EvoInstallationKey = @"HKEY_LOCAL_MACHINE\SOFTWARE\WOW6432Node\Microsoft\Windows\CurrentVersion\Uninstall\{5FF70775-5D3A-4A26-B9ED-1BF642E9987C}";
    public const string EvoDefaultIconKey = @"HKEY_CLASSES_ROOT\Landeno.Ralneren.Document\DefaultIcon";
    public const string EvoUserSectorKey = @"HKEY_CURRENT_USER\Software\LANDENO GmbH\RalneRen 5.0\Feedback";
    public const string EvoInstanceIdKey = @"HKEY_USERS\.DEFAULT\Software\LANDENO GmbH\RalneRen 5.0\Feedback";
    public const string EvoUserIdKey = @"HKEY_CURRENT_USER\SOFTWARE\LANDENO GmbH\RalneRen 5.0\Account";
    public const string EvoDisplayVersionValue = "DisplayVersion";
    public const string EvoInstallLocationValue = "InstallLocation";
    public const string EvoSectorValue = "Sector";
    public const string EvoInstanceIdValue = "InstanceId";
    public const string EvoUserIdValue = "UserId";

    public static string LoginCacheXmlPath() =>
        Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "LANDENO GmbH", "RalneRen", "LoginCache.xml");

    /// <summary>
    /// On Windows, Registry.GetValue returns the fallback when the value name is missing and null
    /// when the key is missing. That null becomes an empty string, so callers get an empty string
    /// rather than null.
    /// </summary>
    internal static string GetString(string key, string value,
        string? fallback = null) =>
        RuntimeInformation.IsOSPlatform(OSPlatform.Windows)
            ? (string)(Registry.GetValue(key, value, fallback) ?? "")
            : fallback ?? "";

    internal static int? GetInt(string key, string value,
        int? fallback = default) =>
        RuntimeInformation.IsOSPlatform(OSPlatform.Windows)
            ? (int?)Registry.GetValue(key, value, fallback)
            : fallback;

    public static string GetEvoVersion() => GetString(EvoInstallationKey, EvoDisplayVersionValue, string.Empty);

    public static string GetEvoDirectory() => GetString(EvoInstallationKey, EvoInstallLocationValue, string.Empty);

    /// <summary>
    /// An empty value name reads the key's unnamed default value.
    /// </summary>
    public static string GetEvoDefaultIcon() => GetString(EvoDefaultIconKey, string.Empty, string.Empty);

    /// <summary>
    /// GetInt gets no fallback here, so a missing key or value, or a non-Windows platform, gives
    /// null and the sector reads as 0.
    /// </summary>
    public static int GetUserSector() => GetInt(EvoUserSectorKey, EvoSectorValue) ?? default;

    public static string GetInstanceId() => GetString(EvoInstanceIdKey, EvoInstanceIdValue, string.Empty);

    public static string GetUserId() => GetString(EvoUserIdKey, EvoUserIdValue, string.Empty);

    /// <summary>
    /// EvoUserIdValue doubles as the XML element name, so this reads the UserId element of the
    /// login cache rather than the registry.
    /// </summary>
    public static string GetLdapUserId() =>
        GetLoginCacheXmlInfo(EvoUserIdValue);

    public static string GetRalnerenToken() =>
        GetLoginCacheXmlInfo("Token");

    internal static string GetLoginCacheXmlInfo(string elementKey)
    {
        var path = LoginCacheXmlPath();
        // A missing file, a missing root or a missing child element each yield an empty string.
        // Only the first direct child of the root with that name is read.
        if (!File.Exists(path)) return string.Empty;

        using var stream = new FileStream(path, FileMode.Open, FileAccess.Read);
        var doc = XDocument.Load(stream);
        var value = doc.Root?.Element(elementKey)?.Value;
        return value ?? string.Empty;
    }
}
