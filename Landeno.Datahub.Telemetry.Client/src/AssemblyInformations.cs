/*
 * Holds fixed build configuration and version strings as constants.
 */
namespace Landeno.Datahub.Telemetry.Client;

internal static class AssemblyInformations
{
    public const string Configuration = "Release";
    public const string Version = "1.0.0";
}
