/*
 * Immutable description of one sensor product. It holds the product code, order code and name, the
 * mounting mode and housing colour, and flags for motion and daylight sensing. It nests readonly
 * InstallationDimensions, MotionDetection and CommunicationDistance values, so the whole record
 * copies by value. No argument is validated, and strings may be null.
 */
using Landeno.PhotometrySuite.Core.Enums;
using Landeno.PhotometrySuite.Core.Models;

namespace Landeno.PhotometrySuite.Analytics.Abstractions.Sensors;

public readonly struct SensorData(
    string sensorProductCode,
    string orderCode,
    string sensorName,
    ElxMountingMode mounting,
    LandenoColor housingColor,
    InstallationDimensions installationDimensions,
    bool isMotionSensor,
    string typeOfSensor,
    bool isDaylightSensor,
    MotionDetection motionDetection,
    CommunicationDistance communicationDistance)
{
    public string SensorProductCode { get; } = sensorProductCode;

    public string OrderCode { get; } = orderCode;

    public string SensorName { get; } = sensorName;

    public ElxMountingMode Mounting { get; } = mounting;

    public LandenoColor HousingColor { get; } = housingColor;

    public InstallationDimensions InstallationDimensions { get; } = installationDimensions;

    /// <summary>
    /// IsMotionSensor and MotionDetection are stored independently; nothing here ties one to the
    /// other.
    /// </summary>
    public bool IsMotionSensor { get; } = isMotionSensor;

    public string TypeOfSensor { get; } = typeOfSensor;

    public bool IsDaylightSensor { get; } = isDaylightSensor;

    public MotionDetection MotionDetection { get; } = motionDetection;

    public CommunicationDistance CommunicationDistance { get; } = communicationDistance;
}
