using DcfCommunication;
using DcfCommunication.Abstracts;
using LuminaireDataTools.Abstracts;
using System.Threading;

namespace LuminaireDataTools.Impl;

/// <summary>
/// Wraps a DCF framework to detect a connected RalneRen client and to map manufacturer aliases. It
/// disposes the framework only when it created that framework itself.
/// </summary>
public sealed class PluginHelper : IPluginHelper
{
    private static readonly SemaphoreSlim DefaultInstanceLock = new(1, 1);

    private readonly IDcfFramework _framework;
    private readonly bool _shouldDispose;
    private bool _disposed;
    private static IPluginHelper? _defaultInstance;

    /// <summary>
    /// Returns a shared singleton instance of this helper.
    /// </summary>
    public static IPluginHelper DefaultInstance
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
                // The singleton borrows DcfFramework.DefaultInstance through the public
                // constructor, which leaves _shouldDispose false, so disposing it keeps that
                // shared framework running.
                return _defaultInstance ??= new PluginHelper(DcfFramework.DefaultInstance);
            }
            finally
            {
                DefaultInstanceLock.Release();
            }
        }
    }

    /// <summary>
    /// Creates a plugin helper that owns its DCF framework instance.
    /// </summary>
    internal PluginHelper()
        : this(new DcfFramework())
    {
        // This runs after the chained constructor has set the flag to false, so it marks the newly
        // created framework as owned.
        _shouldDispose = true;
    }

    /// <summary>
    /// Creates a plugin helper that uses the supplied DCF framework instance.
    /// </summary>
    /// <param name="framework">The DCF framework used for requests, replies, and lifetime.</param>
    public PluginHelper(IDcfFramework framework)
    {
        _framework = framework;
        _shouldDispose = false;
    }

    /// <summary>
    /// Detects whether any RalneRen client is connected to the shared DCF framework.
    /// </summary>
    /// <returns>True when a RalneRen client is connected; otherwise false.</returns>
    public bool IsRalnerenRunning() =>
        _framework.GetRalnerenClientIds() is { Length: > 0 };

    /// <summary>
    /// Maps manufacturer aliases seen in DCF messages to the manufacturer names used for flag checks.
    /// </summary>
    /// <param name="name">The alias or manufacturer name received from the DCF exchange.</param>
    /// <returns>The corrected manufacturer name, or the normalized input name when no alias is known.</returns>
    public string GetCorrectManufacturerName(string name)
    {
        // A null name becomes empty and falls through to the default arm, giving an empty string.
        // Matching is on the upper-cased text, so every alias must be written in upper case with
        // exact spacing. For example, "Zumtobel Lighting" maps to "ZUMTOBEL".
        name = name?.ToUpperInvariant() ?? string.Empty;
        // Unknown names come back upper-cased, not in their original case.
        return name switch
        {
            "SIEMENS" => "SITECO",
            "ZUMTOBELSTAFF" or
            "STAFF" or
            "ZUMTOBEL STAFF" or
            "ZUMTOBEL LIGHTING" => "ZUMTOBEL",
            "THORN LIGHTING" or
            "JAKOBSSON" or
            "THORN LIGHTING LIMITED" => "THORN",
            "LUXXTRA" => "HOFFMEISTER",
            "OSRAM GMBH" or
            "OSRAM LEUCHTEN GMBH" => "OSRAM",
            "PHILIPSAEG" or
            "PHILIPS AEG" or
            "AEG" or
            "PHILIPS LEUCHTEN" => "PHILIPSLEUCHTEN",
            "LENNEPER LEUCHTEN" => "LENNEPER",
            "LIGHTRONICS B.V." => "LIGHTRONICS",
            "PILUX & DANPEX" or
            "PILUXDANPEX" or
            "PILUX& DANPEX S.A." => "P&D",
            "FIBERSTAR" => "FIBERSTARS",
            "SPITTLER LICHTTECHNIK" => "SPITTLER",
            "SIMON LIGHTING" => "SIMONLIGHTING",
            "ELEKTROSKANDIA" or
            "ELEKTROSKANDIA SE" => "ELEKTROSKANDIA_SE",
            _ => name
        };
    }

    /// <summary>
    /// Releases the owned framework at most once.
    /// </summary>
    /// <remarks>
    /// The shared singleton keeps its framework alive. Only an instance created through the
    /// internal constructor disposes the framework during cleanup.
    /// </remarks>
    private void DisposeFramework()
    {
        if (_disposed)
        {
            return;
        }

        // The flag is set before the framework is disposed, so a second Dispose or a later
        // finalizer run does nothing.
        _disposed = true;

        if (_shouldDispose)
        {
            _framework.Dispose();
        }
    }

    public void Dispose()
    {
        DisposeFramework();
        // After an explicit Dispose the finalizer has nothing left to release, so it is skipped.
        GC.SuppressFinalize(this);
    }

    /// <summary>
    /// Releases an owned framework during garbage collection if Dispose was not called.
    /// </summary>
    ~PluginHelper()
    {
        DisposeFramework();
    }
}
