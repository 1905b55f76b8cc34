using M3DToolBox.Abstract;
using M3DToolBox.Impl.MathTypes;
using UnifiedLuminaireDataTools.Abstract.LightEmittingObj;

namespace UnifiedLuminaireDataTools.Abstract.DataItem;

/// <summary>
/// A data item of a product: the luminaire body with its light-emitting objects. Sizes are in metres
/// (X width, Y length, Z height), rotations in degrees.
/// </summary>
public interface IUldDataItem
{
    Shape3dCodes Shape { get; set; }

    /// <summary>Never empty: entry 0 is the main language.</summary>
    IList<UldText> Texts { get; }

    Vector3D Size { get; set; }

    Vector3D Rotation { get; set; }

    int ArticleId { get; set; }

    string Manufacturer { get; set; }

    IM3dDescr? Model3D { get; set; }

    DataItemRotateParams RotateParams { get; }

    bool IsRotatable { get; set; }

    Vector3D PositionM3D { get; set; }

    Vector3D RotationM3D { get; set; }

    IList<IUldLightEmittingObject> LightEmittingObjs { get; }

    IList<IUldLightEmittingObject> EmergencyLightEmittingObjs { get; }

    /// <summary>When false, light-emitting object positions are relative to the 3D model's position.</summary>
    bool UseAdvancedJointMode { get; }
}

/// <summary>How the data item may be rotated.</summary>
public class DataItemRotateParams
{
    public DataItemRotateParams()
    {
    }

    public DataItemRotateParams(M3dRotateParams rotateParams)
    {
        AxisParams = rotateParams.AxisParams.ToArray();
    }

    /// <summary>Minimum angle, maximum angle and step, in degrees, for the X, Y and Z axes in turn.</summary>
    public double[] AxisParams { get; set; } = new double[9];
}

public enum Shape3dCodes
{
    NoShape,
    RectangularPrism,
    Cylinder,
    Tube,
    TubeAroundAnX
}
