using Landeno.PhotometrySuite.Core.Interfaces;

namespace Landeno.PhotometrySuite.Core.Models;

public class Equipment(int count, string lampName, double luminousFlux, string cct, string cri, double connectedLoad)
    : IEquipmentMutable
{
    public int Count { get; set; } = count;

    public string LampName { get; set; } = lampName;

    public double LuminousFlux { get; set; } = luminousFlux;

    public string CCT { get; set; } = cct;

    public string CRI { get; set; } = cri;

    public double ConnectedLoad { get; set; } = connectedLoad;
}
