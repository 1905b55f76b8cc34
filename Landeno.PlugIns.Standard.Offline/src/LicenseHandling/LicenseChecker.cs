using System.Globalization;
using Landeno.Datahub.Telemetry.Abstractions;
using Landeno.DCF.LicenseValidator;
using Landeno.PlugIns.Backend.Configuration;
using Landeno.PlugIns.Standard.Offline.Abstractions;
using Microsoft.Extensions.Logging;

namespace Landeno.PlugIns.Standard.Offline.LicenseHandling;

/// <summary>
/// The checks the catalogue must pass before it opens. Each tells the user why it failed.
/// </summary>
public class LicenseChecker(IMessageBoxService messageBoxService, IDatahubTelemetryProvider telemetryProvider, LocalizedConfiguration configuration)
{
    private readonly ILogger _logger = telemetryProvider.DatahubLoggerFactory.CreateLogger<LicenseChecker>();

    /// <summary>Asks the DCF licence validator whether the manufacturer's licence is valid.</summary>
    public bool ManufacturerHasValidLicense()
    {
        var valid = new DcfLicenseValidator().IsLicenseValid(configuration.DcfGuid);
        if (!valid)
        {
            _logger.LogWarning("No valid licence for {DcfGuid}", configuration.DcfGuid);
            messageBoxService.ShowError(configuration.LicenseInvalidMessage, configuration.Title);
        }
        return valid;
    }

    /// <summary>Whether the user's region is one the configuration allows (an empty list allows all).</summary>
    public bool CatalogueCanBeUsedInCurrentCountry()
    {
        var country = RegionInfo.CurrentRegion.TwoLetterISORegionName;
        var allowed = configuration.AllowedCountries.Count == 0
                      || configuration.AllowedCountries.Contains(country, StringComparer.OrdinalIgnoreCase);
        if (!allowed)
        {
            _logger.LogWarning("The catalogue may not be used in {Country}", country);
            messageBoxService.ShowError(configuration.CountryNotAllowedMessage, configuration.Title);
        }
        return allowed;
    }
}
