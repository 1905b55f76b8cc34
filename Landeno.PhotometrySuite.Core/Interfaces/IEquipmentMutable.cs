namespace Landeno.PhotometrySuite.Core.Interfaces;

/// <summary>
/// An equipment as a change model holds it; its values are set when it is built.
/// </summary>
public interface IEquipmentMutable : IEquipmentImmutable
{
}
