namespace UnifiedLuminaireDataTools.Abstract.LampData;

/// <summary>
/// The lamps of a light-emitting object: their number, flux (lm) and connected load (W).
/// </summary>
public interface IUldLampData
{
    int NoLamps { get; set; }

    double TotalFlux { get; set; }

    /// <summary>Colour rendering index or group as the photometry gives it, e.g. "80" or "1B".</summary>
    string ColorIndex { get; set; }

    double TotalLoad { get; set; }

    LampDataSource DataSource { get; set; }

    /// <summary>Never empty: entry 0 is the main language.</summary>
    IList<UldLampText> Texts { get; }
}

public class UldLampText
{
    public string Name { get; set; } = string.Empty;

    public string Color { get; set; } = string.Empty;
}

/// <summary>Where the lamp's colour data comes from.</summary>
public enum LampDataSource
{
    LampSpectrum
}
