/*
 * Holds one lamp set's data, all taken from the constructor and read-only afterwards; colour
 * temperature and colour rendering stay text, as a file gives them.
 */
using Landeno.PhotometrySuite.Core.Interfaces;

namespace Landeno.PhotometrySuite.Core.Models;

public class Equipment(int count, string lampName, double luminousFlux, string cct, string cri, double connectedLoad)
    : IEquipmentMutable
{
    public int Count { get; } = count;

    public string LampName { get; } = lampName;

    public double LuminousFlux { get; } = luminousFlux;

    public string CCT { get; } = cct;

    public string CRI { get; } = cri;

    public double ConnectedLoad { get; } = connectedLoad;
}
