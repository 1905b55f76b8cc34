using M3DToolBox.Abstract.DataItem;
using M3DToolBox.Impl.MathTypes;

namespace M3DToolBox.Abstract;

/// <summary>
/// Description of one 3D model (M3D): its name, how it may be rotated, where it sits, and its data
/// item with the light-emitting objects.
/// </summary>
public interface IM3dDescr
{
    string Name { get; }

    /// <summary>Null when the description names no rotation.</summary>
    M3dRotateParams? RotateParams { get; }

    /// <summary>Null when the description places the model nowhere.</summary>
    M3dTransformation? Transformation { get; }

    /// <summary>Null when the description has no data item.</summary>
    IDataItem? DataItem { get; }

    void LoadFile(byte[] data);
}

/// <summary>
/// Several M3D descriptions in one file (M4D), one per data item.
/// </summary>
public interface IM4dDescr
{
    IEnumerable<IM3dDescr> DataItems { get; }

    void LoadFile(byte[] data);
}

public sealed class M3dRotateParams
{
    public bool IsRotatable { get; set; }

    /// <summary>Minimum angle, maximum angle and step, in degrees, for the X, Y and Z axes in turn.</summary>
    public double[] AxisParams { get; set; } = new double[9];
}

/// <summary>
/// Placement of a model or a light-emitting object: position and size in metres, rotation in degrees.
/// </summary>
public sealed class M3dTransformation
{
    public Vector3D Position { get; set; } = new(0, 0, 0);

    public Vector3D Rotation { get; set; } = new(0, 0, 0);

    public Vector3D Size { get; set; } = new(0, 0, 0);
}
