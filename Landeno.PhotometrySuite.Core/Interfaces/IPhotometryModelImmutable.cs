namespace Landeno.PhotometrySuite.Core.Interfaces;

public interface IPhotometryModelImmutable
{
    IReadOnlyList<ILightEmittingObjectImmutable> Leos { get; }
}
