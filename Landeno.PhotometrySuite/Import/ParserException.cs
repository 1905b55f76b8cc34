namespace Landeno.PhotometrySuite.Import;

/// <summary>
/// A photometry file could not be read; InnerException tells why.
/// </summary>
public class ParserException(string message, Exception? innerException = null) : Exception(message, innerException);
