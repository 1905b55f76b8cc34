/*
 * Marker for graphics objects that are not drawn; every Transform shown here returns null.
 */
namespace Landeno.PhotometrySuite.Charts.Abstractions.GfxBase
{
    public interface INonDrawable
    {
        object Transform();
    }
}
