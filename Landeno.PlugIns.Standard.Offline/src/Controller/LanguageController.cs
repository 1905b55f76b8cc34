using System.Globalization;
using Landeno.Datahub.Telemetry.Abstractions;
using Microsoft.Extensions.Logging;

namespace Landeno.PlugIns.Standard.Offline.Controller;

/// <summary>
/// Chooses the language the program runs in: the first command-line argument that is a supported
/// language id (LCID, as the host program passes it), else the user's UI language when
/// <c>useUserInterfaceLanguage</c> asks for it and it is supported, else the first supported one.
/// </summary>
public class LanguageController
{
    public LanguageController(List<int> supportedLanguages, string[] commandLineArgs, bool useUserInterfaceLanguage, IDatahubTelemetryProvider telemetryProvider)
    {
        // The first argument is the program itself.
        var fromCommandLine = commandLineArgs.Skip(1)
            .Select(argument => int.TryParse(argument, out var id) ? id : (int?)null)
            .FirstOrDefault(id => id.HasValue && supportedLanguages.Contains(id.Value));
        var userInterfaceLanguage = CultureInfo.CurrentUICulture.LCID;

        LanguageId = fromCommandLine
                     ?? (useUserInterfaceLanguage && supportedLanguages.Contains(userInterfaceLanguage)
                         ? userInterfaceLanguage
                         : supportedLanguages.FirstOrDefault());

        telemetryProvider.DatahubLoggerFactory.CreateLogger<LanguageController>()
            .LogInformation("Language {LanguageId} chosen", LanguageId);
    }

    public int LanguageId { get; }
}
