/*
 * Exposes the build configuration and version as compile-time string constants.
 */
using System;

namespace Landeno.Datahub.Telemetry.Tracking;

internal static class AssemblyInformations
{
    public const string Configuration = "Release";
    public const string Version = "1.0.0";
}
