/*
 * Exposes a single query for whether a debugger is attached.
 */
namespace Landeno.PhotometryExport.Import.Structure.Abstractions.System
{
    public interface IDebuggerProvider
    {
        bool IsDebuggerAttached();
    }
}
