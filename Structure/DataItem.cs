namespace Structure;

/// <summary>A part of a luminaire: its case geometry and its light-emitting objects.</summary>
public class DataItem
{
    public Geometry Geo { get; init; } = new();

    public List<LEO> LEOList { get; init; } = [];
}

/// <summary>A light-emitting object: its surface and the lamp data that feed it.</summary>
public class LEO
{
    public LightEmittingSurface LightEmittingSurface { get; init; } = new();

    public LampData? LampData { get; init; }

    public List<LampData> LampDataOptionals { get; init; } = [];
}

/// <summary>The light-emitting surface of a LEO; sizes and heights in metres.</summary>
public class LightEmittingSurface
{
    public bool Emergency { get; init; }

    /// <summary>Whether an equipment's, lamp's or module's photometry replaces <see cref="LDC"/>.</summary>
    public bool LampCanOverridePhotometry { get; init; }

    public File? LDC { get; init; }

    public double SizeX { get; init; }

    public double SizeY { get; init; }

    public double SizeZ { get; init; }

    /// <summary>Shape of the surface as a number (4 is rectangular).</summary>
    public int Shape2D { get; init; }

    /// <summary>Type of the luminous distribution as a number.</summary>
    public int LumDistType { get; init; }

    public StructureEnums.OverrideModelGeometryEnum OverrideModelGeometryEnum { get; init; }

    public double HeightC0 { get; init; }

    public double HeightC90 { get; init; }

    public double HeightC180 { get; init; }

    public double HeightC270 { get; init; }
}

/// <summary>A geometry node; sizes in metres, the case shape as a number.</summary>
public class Geometry : Node
{
    public List<File>? Files { get; init; }

    public double SizeX { get; init; }

    public double SizeY { get; init; }

    public double SizeZ { get; init; }

    public int Shape3D { get; init; }
}

/// <summary>A geometry that carries a photometry.</summary>
public class PhotometricGeometry : Geometry;

/// <summary>The geometry of a lamp.</summary>
public class LampGeometry : Geometry;

public static class StructureEnums
{
    /// <summary>Whether a model description's LEO sizes or a fixed shape replace the surface's own.</summary>
    public enum OverrideModelGeometryEnum
    {
        DoNotOverride,
        Rectangular,
    }
}
