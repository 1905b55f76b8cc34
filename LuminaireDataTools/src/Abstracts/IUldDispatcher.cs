using System;
using UnifiedLuminaireDataTools.Abstract;

namespace LuminaireDataTools.Abstracts;

/// <summary>
/// Sink for final unified luminaire products (RalneRen project or database).
/// </summary>
public interface IUldDispatcher : IDisposable
{
    /// <summary>
    /// The returned DispatchStatus reports the outcome, e.g. RalnerenNotRunning or InvalidProduct.
    /// </summary>
    DispatchStatus SendToProject(IUldProduct product);

    DispatchStatus SendToDatabase(IUldProduct product);
}
