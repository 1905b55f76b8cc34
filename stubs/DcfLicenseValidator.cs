// Stand-in for the DCF licence validator (Landeno.DCF.LicenseValidator), which asks the DCF licence
// service whether a manufacturer's catalogue is licensed. That service is not reachable here, so
// this stand-in refuses every licence.
namespace Landeno.DCF.LicenseValidator;

public class DcfLicenseValidator
{
    /// <summary>Whether the manufacturer with this DCF guid holds a valid licence: never, here.</summary>
    public bool IsLicenseValid(string dcfGuid) => false;
}

/// <summary>Communication with the licence service failed.</summary>
public class DcfLicenseValidatorException(string message, Exception? innerException = null) : Exception(message, innerException);
