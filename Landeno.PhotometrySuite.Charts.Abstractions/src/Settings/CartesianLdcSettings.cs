/*
 * Holds the settings for a Cartesian light distribution chart: the step size mode, a maximum angle
 * and the layer order, on top of the base LdcSettings. A copy constructor clones an existing
 * instance.
 */
using System.Collections.Generic;
using Landeno.PhotometrySuite.Charts.Abstractions.Enums;

namespace Landeno.PhotometrySuite.Charts.Abstractions.Settings;

public sealed class CartesianLdcSettings : LdcSettings
{
    public CartesianLdcSettings()
    {
        CartesianStepSize = CartesianStepSize.Automatic;
        MaximumAngle = 180d;
        // Each instance gets its own new list, so reordering the layers of one settings object
        // leaves other instances unchanged.
        Layerorder = new List<LayerType> { LayerType.Data, LayerType.CoordSys, LayerType.CoordSysLabels, LayerType.Legend, LayerType.Frame };
    }

    /// <summary>
    /// The base constructor copies the inherited values, and this constructor then copies the two
    /// Cartesian-specific properties.
    /// </summary>
    public CartesianLdcSettings(CartesianLdcSettings settings) : base(settings)
    {
        CartesianStepSize = settings.CartesianStepSize;
        MaximumAngle = settings.MaximumAngle;
    }

    public double MaximumAngle { get; set; }

    public CartesianStepSize CartesianStepSize { get; set; }
}
