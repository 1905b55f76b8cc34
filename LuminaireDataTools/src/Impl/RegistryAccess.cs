using LuminaireDataTools.Abstracts;
using Microsoft.Win32;
using System.Threading;

namespace LuminaireDataTools.Impl;

public class RegistryAccess : IRegistryAccess
{
    private static readonly SemaphoreSlim DefaultInstanceLock = new(1, 1);
    private static IRegistryAccess? _defaultInstance;

    /// <summary>
    /// Returns a shared singleton instance of this registry access object.
    /// </summary>
    public static IRegistryAccess DefaultInstance
    {
        get
        {
            // Avoid acquiring the async lock on every call when the shared instance is already available
            if (_defaultInstance != null)
            {
                return _defaultInstance;
            }

            try
            {
                DefaultInstanceLock.Wait();
                // Check again if instance was created by another thread while we were waiting for the lock
                if (_defaultInstance != null)
                {
                    return _defaultInstance;
                }
                return _defaultInstance ??= new RegistryAccess();
            }
            finally
            {
                DefaultInstanceLock.Release();
            }
        }
    }

    /// <inheritdoc />
    public int? GetInt(string key, string value, int? fallback = null)
    {
        // Registry.GetValue returns fallback when the value name is missing and null when the key
        // does not exist. The key must start with a valid root such as HKEY_CURRENT_USER,
        // otherwise it throws. The cast throws InvalidCastException unless the stored value is a
        // DWORD, for example when it is a string or a QWORD.
        return (int?)Registry.GetValue(key, value, fallback);
    }
}
