/*
 * Pairs a light distribution with the size of its luminous area. The distribution reference is
 * fixed while the sizes can be changed; the angle, value, symmetry, increment and absolute members
 * forward to Photometry on every read, so they always show that distribution's current state.
 */
using Landeno.PhotometrySuite.Core.Enums;
using Landeno.PhotometrySuite.Core.Interfaces;

namespace Landeno.PhotometrySuite.Core.Models;

/// <summary>
/// A luminous area (mm) with its light distribution.
/// </summary>
public class LightEmittingObject(
    ILightDistribution photometry,
    double length,
    double width,
    double heightC0,
    double heightC90,
    double heightC180,
    double heightC270) : ILightEmittingObject
{
    public ILightDistribution Photometry { get; } = photometry;

    public double Length { get; set; } = length;

    public double Width { get; set; } = width;

    public double HeightC0 { get; set; } = heightC0;

    public double HeightC90 { get; set; } = heightC90;

    public double HeightC180 { get; set; } = heightC180;

    public double HeightC270 { get; set; } = heightC270;

    /// <summary>
    /// These forwarding members have no setters; a different value appears here only through the
    /// distribution itself.
    /// </summary>
    public double[] CAngles => Photometry.CAngles;

    public double[] GAngles => Photometry.GAngles;

    public double[] IValues => Photometry.IValues;

    public LdtSymmetry LdtSymmetry => Photometry.Symmetry;

    public double CIncrement => Photometry.CIncrement;

    public double GIncrement => Photometry.GIncrement;

    public bool IsAbsolutePhotometry => Photometry.IsAbsolute;
}
