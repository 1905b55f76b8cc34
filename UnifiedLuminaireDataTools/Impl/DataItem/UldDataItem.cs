/*
 * Holds one data item of a ULD product: shape, size and rotation, texts, an optional 3D model
 * placed by its own position and rotation, and separate normal and emergency lists of
 * light-emitting objects, which add themselves to those lists when they are constructed.
 */
using M3DToolBox.Abstract;
using M3DToolBox.Impl.MathTypes;
using UnifiedLuminaireDataTools.Abstract;
using UnifiedLuminaireDataTools.Abstract.DataItem;
using UnifiedLuminaireDataTools.Abstract.LightEmittingObj;

namespace UnifiedLuminaireDataTools.Impl.DataItem;

public class UldDataItem : IUldDataItem
{
    /// <summary>Joins the product's data items.</summary>
    public UldDataItem(IUldProduct product)
    {
        // Every constructed item is listed by its product at once, so constructing one is enough
        // to add it.
        product.DataItems.Add(this);
    }

    public Shape3dCodes Shape { get; set; }

    /// <summary>
    /// One empty text entry from the start lets callers read Texts[0] without a check.
    /// </summary>
    public IList<UldText> Texts { get; } = new List<UldText> { new() };

    public Vector3D Size { get; set; } = new(0, 0, 0);

    public Vector3D Rotation { get; set; } = new(0, 0, 0);

    public int ArticleId { get; set; }

    public string Manufacturer { get; set; } = string.Empty;

    public IM3dDescr? Model3D { get; set; }

    public DataItemRotateParams RotateParams { get; } = new();

    public bool IsRotatable { get; set; }

    public Vector3D PositionM3D { get; set; } = new(0, 0, 0);

    public Vector3D RotationM3D { get; set; } = new(0, 0, 0);

    public IList<IUldLightEmittingObject> LightEmittingObjs { get; } = new List<IUldLightEmittingObject>();

    public IList<IUldLightEmittingObject> EmergencyLightEmittingObjs { get; } = new List<IUldLightEmittingObject>();

    public bool UseAdvancedJointMode { get; set; }
}
