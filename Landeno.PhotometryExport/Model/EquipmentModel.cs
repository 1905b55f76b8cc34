namespace Landeno.PhotometryExport.Model;

/// <summary>Lamp and control-gear data of one equipment of a photometry file (flux in lm, power in W).</summary>
public class EquipmentModel
{
    public string ColorTemperature { get; set; } = string.Empty;

    public string ColorRenderingIndex { get; set; } = string.Empty;

    public string LampName { get; set; } = string.Empty;

    public double LampFlux { get; set; }

    public int LampType { get; set; }

    public int NumberOfLightSources { get; set; }

    public string IlcosDesignation { get; set; } = string.Empty;

    public double TotalSystemPower { get; set; }

    public double LampPower { get; set; }

    /// <summary>A copy; every member is a value or an immutable string, so it is deep.</summary>
    public EquipmentModel Clone() => (EquipmentModel)MemberwiseClone();
}
