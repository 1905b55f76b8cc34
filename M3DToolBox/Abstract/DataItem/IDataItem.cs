using M3DToolBox.Abstract.LEO;
using M3DToolBox.Impl.MathTypes;

namespace M3DToolBox.Abstract.DataItem;

public interface IDataItem
{
    /// <summary>Case size in metres.</summary>
    Vector3D Size { get; }

    /// <summary>In file order.</summary>
    IList<ILightEmittingObject> Leos { get; }
}
