namespace Landeno.PhotometrySuite.Core.Interfaces;

public interface IEquipmentMutable : IEquipmentImmutable
{
    new int Count { get; set; }

    new string LampName { get; set; }

    new double LuminousFlux { get; set; }

    new string CCT { get; set; }

    new string CRI { get; set; }

    new double ConnectedLoad { get; set; }
}
