namespace Landeno.PhotometrySuite.Core.Interfaces;

/// <summary>
/// A light-emitting object whose luminous area can be changed.
/// </summary>
public interface ILightEmittingObject : ILightEmittingObjectImmutable
{
    new double Length { get; set; }

    new double Width { get; set; }

    new double HeightC0 { get; set; }

    new double HeightC90 { get; set; }

    new double HeightC180 { get; set; }

    new double HeightC270 { get; set; }
}
