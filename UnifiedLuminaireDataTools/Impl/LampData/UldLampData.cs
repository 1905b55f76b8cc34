using UnifiedLuminaireDataTools.Abstract.LampData;
using UnifiedLuminaireDataTools.Abstract.LightEmittingObj;

namespace UnifiedLuminaireDataTools.Impl.LampData;

/// <summary>
/// Lamps of a light-emitting object. Creating one does not add it to the object's lamp data (the
/// caller adds it), and the lamps keep no link to the object: no caller asks for it.
/// </summary>
public class UldLampData : IUldLampData
{
    public UldLampData(IUldLightEmittingObject parent)
    {
    }

    public int NoLamps { get; set; }

    public double TotalFlux { get; set; }

    public string ColorIndex { get; set; } = string.Empty;

    public double TotalLoad { get; set; }

    public LampDataSource DataSource { get; set; }

    public IList<UldLampText> Texts { get; } = new List<UldLampText> { new() };

    /// <summary>In kelvin.</summary>
    public int ColorTemperature { get; set; }

    /// <summary>Relative spectral power, as <see cref="Spectrum.SpectrumGenerator"/> gives it.</summary>
    public double[] SpectrumData { get; set; } = [];

    public string SpectrumName { get; set; } = string.Empty;
}
