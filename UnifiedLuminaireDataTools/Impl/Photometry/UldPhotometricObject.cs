using M3DToolBox.Impl.MathTypes;
using UnifiedLuminaireDataTools.Abstract.LightEmittingObj;
using UnifiedLuminaireDataTools.Abstract.Photometry;

namespace UnifiedLuminaireDataTools.Impl.Photometry;

public class UldPhotometricObject : IUldPhotometricObject
{
    public double[] CAngles { get; set; } = [];

    public double[] GAngles { get; set; } = [];

    public double[] IntensityValues { get; set; } = [];

    public double[] LuminanceValues { get; private set; } = [];

    public double CIncrement { get; set; }

    public double GIncrement { get; set; }

    public int C90Index { get; private set; }

    public int C180Index { get; private set; }

    public int C270Index { get; private set; }

    public double CutoffBelow { get; private set; }

    public double CutoffAbove { get; private set; }

    public LdtSymmetry Symmetry { get; set; }

    /// <summary>Set when the object becomes a light-emitting object's photometric object.</summary>
    public IUldLightEmittingObject? UldLightEmittingObject { get; internal set; }

    public string Manufacturer { get; set; } = string.Empty;

    public string MeasureProtocol { get; set; } = string.Empty;

    public string Url { get; set; } = string.Empty;

    public string Name { get; set; } = string.Empty;

    public double[] DirectRatios { get; set; } = [];

    public double CorrectionFactor { get; set; } = 1.0;

    public double MeasureTilt { get; set; }

    public double EtaBelow { get; set; }

    public double EtaAbove { get; set; }

    public double Eta { get; set; }

    public void CalculateIntensitiesDependentParameters()
    {
        C90Index = FirstPlaneFrom(90);
        C180Index = FirstPlaneFrom(180);
        C270Index = FirstPlaneFrom(270);

        // The cut-off spans the first run of G angles at which every plane is dark; interpolating
        // inside it gives zero anyway. Without a dark angle the span is empty.
        var gCount = GAngles.Length;
        bool IsDark(int g) => Enumerable.Range(0, CAngles.Length).All(c => IntensityValues[c * gCount + g] == 0);
        var first = Enumerable.Range(0, gCount).FirstOrDefault(IsDark, -1);
        var last = first;
        while (first >= 0 && last + 1 < gCount && IsDark(last + 1))
        {
            last++;
        }

        CutoffBelow = first < 0 ? 0 : GAngles[first];
        CutoffAbove = first < 0 ? 0 : GAngles[last];

        // Luminance is intensity over the luminous area (width × length of the light-emitting
        // object) projected towards G, and 0 where that area vanishes.
        var size = UldLightEmittingObject?.Size;
        var area = size is null ? 0 : size.X * size.Y;
        LuminanceValues = IntensityValues.Select((intensity, i) =>
        {
            var projected = area * Math.Abs(Math.Cos(MathFunctions.ToRadian(GAngles[i % gCount])));
            return projected.ApproxZero() ? 0 : intensity / projected;
        }).ToArray();
    }

    private int FirstPlaneFrom(double angle)
    {
        var index = Array.FindIndex(CAngles, c => c >= angle - MathFunctions.Epsilon);
        return index >= 0 ? index : Math.Max(CAngles.Length - 1, 0);
    }
}
