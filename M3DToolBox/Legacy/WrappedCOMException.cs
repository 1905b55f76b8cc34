namespace M3DToolBoxLegacy.Impl.Exceptions;

/// <summary>
/// Error handed to COM callers. A wrapped exception's HRESULT is passed on, so the caller sees the
/// code of the original failure.
/// </summary>
public class WrappedCOMException : Exception
{
    public WrappedCOMException(string message) : base(message)
    {
    }

    public WrappedCOMException(string message, Exception innerException) : base(message, innerException)
    {
        HResult = innerException.HResult;
    }
}
