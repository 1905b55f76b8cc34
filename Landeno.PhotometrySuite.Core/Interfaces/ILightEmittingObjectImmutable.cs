namespace Landeno.PhotometrySuite.Core.Interfaces;

public interface ILightEmittingObjectImmutable
{
}
