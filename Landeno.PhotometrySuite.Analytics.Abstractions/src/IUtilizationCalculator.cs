/*
 * Contract for illuminance and sensor-layout calculations over a room. An implementation exposes
 * the room, the luminaire and sensor arrangements and the light distributions. Each query returns
 * a FluentResults Result wrapping an IUtilizationGridResult, so callers check IsSuccess or
 * IsFailed before reading Value.
 */
using Landeno.PhotometrySuite.Analytics.Abstractions.Sensors;
using Landeno.PhotometrySuite.Core.Interfaces;
using FluentResults;
using System.Collections.Generic;

namespace Landeno.PhotometrySuite.Analytics.Abstractions;

public interface IUtilizationCalculator
{
    IRoom Room { get; }
    IFieldArrangement Arrangement { get; }
    ISensorFieldArrangement SensorFieldArrangement { get; }
    IList<IPhotometryData> LightDistributions { get; }
    Result<IUtilizationGridResult> GetIlluminanceForExistingArrangement(double maintenanceFactor);
    Result<IUtilizationGridResult> GetSuggestedArrangementForIlluminance(double targetIlluminance, double maintenanceFactor);
    /// <summary>
    /// Takes the arrangement as an argument instead of reading Arrangement, and its factor
    /// parameter is named maintenance.
    /// </summary>
    Result<IUtilizationGridResult> GetSensorDetectionAreaForExistingArrangement(IFieldArrangement givenArrangement, double maintenance);
    Result<IUtilizationGridResult> GetSuggestedArrangementForIlluminanceAndSensorDetectionArea(double targetIlluminance, double maintenanceFactor);
    Result<IUtilizationGridResult> GetSuggestedArrangementForIlluminanceAndFixedSensorCount(double targetIlluminance, double maintenanceFactor, int sensorCountInWidth, int sensorCountInLength);
    Result<IUtilizationGridResult> GetSensorDetectionAreaForExistingArrangementAndFixedSensorCount(IFieldArrangement givenArrangement, double maintenance, int sensorCountInWidth, int sensorCountInLength);
    /// <summary>
    /// Returns a plain bool rather than a Result.
    /// </summary>
    bool DoesArrangementFitInRoom(IRoom room, IFieldArrangement arrangement, Border border = Border.XandY);
}
