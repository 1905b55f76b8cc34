using M3DToolBox.Impl.MathTypes;
using UnifiedLuminaireDataTools.Abstract.DataItem;
using UnifiedLuminaireDataTools.Abstract.LampData;
using UnifiedLuminaireDataTools.Abstract.Photometry;

namespace UnifiedLuminaireDataTools.Abstract.LightEmittingObj;

/// <summary>
/// A light-emitting object of a data item. Sizes and positions are in metres; X is the width and Y the
/// length.
/// </summary>
public interface IUldLightEmittingObject
{
    /// <summary>Setting it makes this object the photometric object's <c>UldLightEmittingObject</c>.</summary>
    IUldPhotometricObject? PhotometricObject { get; set; }

    IList<IUldLampData> LampDatas { get; }

    bool IsAbsolutePhotometry { get; set; }

    IUldDataItem? Parent { get; }

    string Name { get; set; }

    Vector3D Size { get; set; }

    Vector3D Position { get; set; }

    /// <summary>In degrees.</summary>
    Vector3D Rotation { get; set; }

    /// <summary>Heights of the luminous sides facing C0, C90, C180 and C270.</summary>
    double HeightC0 { get; set; }

    double HeightC90 { get; set; }

    double HeightC180 { get; set; }

    double HeightC270 { get; set; }

    LightEmittingPartShape Shape2D { get; set; }

    LumDistType DistType { get; set; }
}

public enum LightEmittingPartShape
{
    NonUsed,
    Rectangle,
    Line,
    Cylinder
}

/// <summary>Main direction of the light: down, up, or both.</summary>
public enum LumDistType
{
    Down,
    Up,
    Symm
}
