using M3DToolBox.Abstract.Enums;

namespace M3DToolBox.Abstract.LEO;

public interface ILightEmittingObject
{
    string Name { get; }

    M3dTransformation Transformation { get; }

    /// <summary>Whether the rotation in <see cref="Transformation"/> is meant for the 3D model.</summary>
    bool UseRotationInM3D { get; }

    Shape2D Shape2D { get; }
}
