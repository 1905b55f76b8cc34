/*
 * Target surface for drawing: viewport origin, pixel size and the underlying device object.
 */
namespace Landeno.PhotometrySuite.Charts.Abstractions.GfxBase;

public interface IGfxDevice
{
	int ViewportX { get; }

	int ViewportY { get; }

	int Width { get; }

	int Height { get; }

	public object Device { get; }
}
