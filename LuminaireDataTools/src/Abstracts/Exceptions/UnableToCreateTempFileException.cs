/*
 * Custom exception with no members of its own; each of its three constructors passes the optional
 * message and inner exception straight to Exception.
 */
using System;

namespace LuminaireDataTools.Abstracts.Exceptions;

public class UnableToCreateTempFileException : Exception
{
    public UnableToCreateTempFileException()
    {
    }

    public UnableToCreateTempFileException(string message) : base(message)
    {
    }

    public UnableToCreateTempFileException(string message, Exception innerException) : base(message, innerException)
    {
    }
}
