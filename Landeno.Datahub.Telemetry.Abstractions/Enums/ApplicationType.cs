/*
 * Names the application kinds; Plugin is the only one, value 0.
 */
namespace Landeno.Datahub.Telemetry.Abstractions.Enums;

public enum ApplicationType
{
    Plugin
}
