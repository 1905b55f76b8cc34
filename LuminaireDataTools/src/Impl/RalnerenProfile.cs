/*
 * Reports whether ULD export is switched on by reading an integer flag from the registry through
 * an injectable accessor. A lazily created default instance uses the shared accessor.
 */
using System.Threading;
using DcfCommunication.Extensions;
using LuminaireDataTools.Abstracts;

namespace LuminaireDataTools.Impl;

public class RalnerenProfile : IRalnerenProfile
{
    private static IRalnerenProfile? _defaultInstance;
    private readonly IRegistryAccess _registryAccess;
    private static readonly SemaphoreSlim DefaultInstanceLock = new(1, 1);

    public static IRalnerenProfile DefaultInstance
    {
        get
        {
            if (_defaultInstance != null)
            {
                return _defaultInstance;
            }

            try
            {
                DefaultInstanceLock.Wait();

                if (_defaultInstance != null)
                {
                    return _defaultInstance;
                }

                return _defaultInstance ??= new RalnerenProfile(RegistryAccess.DefaultInstance);
            }
            finally
            {
                DefaultInstanceLock.Release();
            }
        }
    }

    /// <summary>
    /// Builds its own registry accessor, unlike DefaultInstance, which reuses the shared one.
    /// </summary>
    public RalnerenProfile()
        : this(new RegistryAccess())
    {
    }
    
    public RalnerenProfile(IRegistryAccess registryAccess)
    {
        _registryAccess = registryAccess;
    }

    ///<inheritdoc/>
    public bool IsUldExportEnabled()
    {
        // Export is off on every non-Windows platform, where no registry read is attempted.
        if (!PlatformDetectionExtensions.IsWindows()) return false;

        var enable = _registryAccess.GetInt(KnownRegistryValues.GlobalsKey, KnownRegistryValues.EnableUldExportKey, default(int?));

        // A missing value (null default) or 0 means disabled; any other integer, such as 1 or -1,
        // enables export.
        return enable is not null and not 0;
    }
}
