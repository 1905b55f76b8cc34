using System.Configuration;

namespace Landeno.PlugIns.Standard.Offline.Properties;

/// <summary>
/// The user settings App reads and writes, kept per user in user.config by the default settings
/// provider.
/// </summary>
internal sealed class Settings : ApplicationSettingsBase
{
    public static Settings Default { get; } = (Settings)Synchronized(new Settings());

    [UserScopedSetting, DefaultSettingValue("")]
    public string ExportPathIesXmls
    {
        get => (string)this[nameof(ExportPathIesXmls)];
        set => this[nameof(ExportPathIesXmls)] = value;
    }

    [UserScopedSetting, DefaultSettingValue("")]
    public string ExportPathPhotometries
    {
        get => (string)this[nameof(ExportPathPhotometries)];
        set => this[nameof(ExportPathPhotometries)] = value;
    }

    /// <summary>The label of the catalogue opened last.</summary>
    [UserScopedSetting, DefaultSettingValue("")]
    public string LastDatabase
    {
        get => (string)this[nameof(LastDatabase)];
        set => this[nameof(LastDatabase)] = value;
    }

    // No default value: App takes null for "no custom id yet" and then creates one.
    [UserScopedSetting]
    public string? LastCustomInstanceId
    {
        get => (string?)this[nameof(LastCustomInstanceId)];
        set => this[nameof(LastCustomInstanceId)] = value;
    }

    [UserScopedSetting]
    public string? LastRalnerenInstanceId
    {
        get => (string?)this[nameof(LastRalnerenInstanceId)];
        set => this[nameof(LastRalnerenInstanceId)] = value;
    }
}
