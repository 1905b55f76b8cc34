namespace Landeno.PhotometrySuite.Core.Interfaces;

/// <summary>
/// One set of lamps of a luminaire: count, lamp name, total flux (lm), colour temperature, colour
/// rendering, connected load (W).
/// </summary>
public interface IEquipmentImmutable
{
    int Count { get; }

    string LampName { get; }

    double LuminousFlux { get; }

    string CCT { get; }

    string CRI { get; }

    double ConnectedLoad { get; }
}
