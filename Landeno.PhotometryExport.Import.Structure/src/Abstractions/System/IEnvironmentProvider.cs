/*
 * Reports the current platform as a PlatformID through an interface.
 */
using System.Diagnostics.CodeAnalysis;

namespace Landeno.PhotometryExport.Import.Structure.Abstractions.System;

public interface IEnvironmentProvider
{
    PlatformID GetCurrentPlatformId();
}
