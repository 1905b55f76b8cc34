using System;

namespace LuminaireDataTools.Abstracts;

/// <summary>
/// Interaction with the host RalneRen process.
/// </summary>
public interface IPluginHelper : IDisposable
{
    /// <summary>
    /// True when a RalneRen instance is running.
    /// </summary>
    bool IsRalnerenRunning();

    /// <summary>
    /// Returns the corrected form of a manufacturer name.
    /// </summary>
    string GetCorrectManufacturerName(string name);
}
