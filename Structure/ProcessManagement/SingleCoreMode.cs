using System.Diagnostics;

namespace Structure.ProcessManagement;

/// <summary>
/// Keeps the process on one processor while it lives (the catalogue engine is not safe across
/// cores); disposing restores the former affinity.
/// </summary>
public sealed class SingleCoreMode : IDisposable
{
    private readonly Process process = Process.GetCurrentProcess();
    private readonly nint formerAffinity;

    public SingleCoreMode()
    {
        formerAffinity = process.ProcessorAffinity;
        process.ProcessorAffinity = 1;
    }

    public void Dispose() => process.ProcessorAffinity = formerAffinity;
}
