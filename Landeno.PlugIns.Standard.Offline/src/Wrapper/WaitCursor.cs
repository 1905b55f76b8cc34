using System.Windows.Input;

namespace Landeno.PlugIns.Standard.Offline.Wrapper;

/// <summary>Shows the wait cursor until disposed, then the cursor that was set before.</summary>
public sealed class WaitCursor : IDisposable
{
    private readonly Cursor? _previousCursor = Mouse.OverrideCursor;

    public WaitCursor() => Mouse.OverrideCursor = Cursors.Wait;

    public void Dispose() => Mouse.OverrideCursor = _previousCursor;
}
