/*
 * Describes one light-emitting object of a data item: placement, size, rotation, outline shape,
 * per-C-plane heights, lamp data and a photometric object. The constructor files it into the
 * parent's emergency or normal list. Setting the photometric object links a UldPhotometricObject
 * back to this object, so each side points at the other.
 */
using M3DToolBox.Impl.MathTypes;
using UnifiedLuminaireDataTools.Abstract.DataItem;
using UnifiedLuminaireDataTools.Abstract.LampData;
using UnifiedLuminaireDataTools.Abstract.LightEmittingObj;
using UnifiedLuminaireDataTools.Abstract.Photometry;
using UnifiedLuminaireDataTools.Impl.Photometry;

namespace UnifiedLuminaireDataTools.Impl.LightEmittingObj;

public class UldLightEmittingObject : IUldLightEmittingObject
{
    private IUldPhotometricObject? _photometricObject;

    /// <summary>Joins the data item's emergency or normal light-emitting objects.</summary>
    public UldLightEmittingObject(bool isEmergency, IUldDataItem parent)
    {
        Parent = parent;
        (isEmergency ? parent.EmergencyLightEmittingObjs : parent.LightEmittingObjs).Add(this);
    }

    public IUldPhotometricObject? PhotometricObject
    {
        get => _photometricObject;
        set
        {
            _photometricObject = value;
            // Only the concrete UldPhotometricObject gets the back-link; other implementations and
            // null are stored as they are.
            if (value is UldPhotometricObject photometricObject)
            {
                photometricObject.UldLightEmittingObject = this;
            }
        }
    }

    public IList<IUldLampData> LampDatas { get; } = new List<IUldLampData>();

    public bool IsAbsolutePhotometry { get; set; }

    public IUldDataItem? Parent { get; }

    public string Name { get; set; } = string.Empty;

    public Vector3D Size { get; set; } = new(0, 0, 0);

    public Vector3D Position { get; set; } = new(0, 0, 0);

    public Vector3D Rotation { get; set; } = new(0, 0, 0);

    public double HeightC0 { get; set; }

    public double HeightC90 { get; set; }

    public double HeightC180 { get; set; }

    public double HeightC270 { get; set; }

    public LightEmittingPartShape Shape2D { get; set; }

    public LumDistType DistType { get; set; }
}
