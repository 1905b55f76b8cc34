using UnifiedLuminaireDataTools.Abstract.LightEmittingObj;

namespace UnifiedLuminaireDataTools.Abstract.Photometry;

/// <summary>
/// A light distribution on a C/G grid. Values are stored plane by plane: the value at C index c and
/// G index g is at <c>c * GAngles.Length + g</c>.
/// </summary>
public interface ILightDistribution
{
    double[] CAngles { get; }

    double[] GAngles { get; }

    double[] IntensityValues { get; }

    double[] LuminanceValues { get; }

    /// <summary>Spacing of an even grid starting at 0, or 0 for an uneven grid.</summary>
    double CIncrement { get; }

    double GIncrement { get; }

    /// <summary>Index of the first C plane at or past 90, 180 and 270 degrees (the last plane if none).</summary>
    int C90Index { get; }

    int C180Index { get; }

    int C270Index { get; }

    /// <summary>Every value is zero for G strictly between CutoffBelow and CutoffAbove.</summary>
    double CutoffBelow { get; }

    double CutoffAbove { get; }

    LdtSymmetry Symmetry { get; }
}

/// <summary>
/// The photometry of one light-emitting object.
/// </summary>
public interface IUldPhotometricObject : ILightDistribution
{
    new double[] CAngles { get; set; }

    new double[] GAngles { get; set; }

    new double[] IntensityValues { get; set; }

    new LdtSymmetry Symmetry { get; set; }

    new double CIncrement { get; set; }

    new double GIncrement { get; set; }

    IUldLightEmittingObject? UldLightEmittingObject { get; }

    string Manufacturer { get; set; }

    string MeasureProtocol { get; set; }

    string Url { get; }

    string Name { get; set; }

    /// <summary>Direct ratios for the ten room indices of the LDT format.</summary>
    double[] DirectRatios { get; set; }

    double CorrectionFactor { get; }

    double MeasureTilt { get; set; }

    /// <summary>Percent of the flux going down, going up, and the light output ratio.</summary>
    double EtaBelow { get; set; }

    double EtaAbove { get; set; }

    double Eta { get; set; }

    /// <summary>Derives the luminances, quarter-plane indices and cut-offs from the angles and intensities.</summary>
    void CalculateIntensitiesDependentParameters();
}

/// <summary>
/// The symmetry of an LDT distribution, in the order of the format's symmetry indicator: none,
/// about the vertical axis, to the C0-C180 plane, to the C90-C270 plane, to both.
/// </summary>
public enum LdtSymmetry
{
    D,
    SymmetricTo360,
    B,
    C2,
    C4
}

public enum InterpolationType
{
    Linear,
    CubicSpline
}
