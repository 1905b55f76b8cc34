/*
 * A generic subclass of EventArgs that declares no members of its own.
 */
namespace Landeno.PhotometrySuite.Core.Infrastructure;

public class ValueEventArgs<T> : EventArgs
{
}
