namespace Landeno.PhotometryExport.Model.Enumerations;

/// <summary>Shape of a luminaire case; the values are the numbers the catalogue stores in Geo.Shape3D.</summary>
public enum Shape3D : short
{
    BOX = 1,
    SQUARED_BODY = 2,
    BAR = 3,
    CYLINDER = 4,
    SQUARED_SURFACE = 5,
    SQUARED_POINT = 6,
    FLUSH_WALL = 7,
    RECTANGULAR_OVAL = 8,
}

/// <summary>Shape of a light-emitting surface; the numbers of LightEmittingSurface.Shape2D.</summary>
public enum Shape2D
{
    CIRCLE = 1,

    /// <summary>The value an M3D description's Rectangular override forces.</summary>
    RECTANGLE = 4,
}

/// <summary>Type of a luminous distribution; the numbers of LightEmittingSurface.LumDistType.</summary>
public enum LumDistType
{
    /// <summary>Symmetric to both the C0-C180 and the C90-C270 plane.</summary>
    DOUBLE_SYMMETRIC = 2,
}
