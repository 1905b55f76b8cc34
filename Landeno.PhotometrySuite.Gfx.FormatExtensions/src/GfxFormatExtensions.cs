using System;
using Landeno.PhotometrySuite.Charts.Abstractions.GfxBase;
using Landeno.PhotometrySuite.Gfx.Bitmap;
using Landeno.PhotometrySuite.Gfx.Eps;
using Landeno.PhotometrySuite.Gfx.Svg;
using Landeno.PhotometrySuite.Gfx.Xaml;

namespace Landeno.PhotometrySuite.Gfx.FormatExtensions;

public static class GfxFormatExtensions
{
	extension(GfxFormat format)
	{
		// Each call builds a new renderer; Png and Jpeg share BitmapRenderer, which gets the
		// format. Unlisted values throw ArgumentOutOfRangeException.
		public IRenderer GetRenderer() =>
			format switch
			{
				GfxFormat.Png or GfxFormat.Jpeg => new BitmapRenderer(format),
				GfxFormat.Svg => new SvgRenderer(),
				GfxFormat.Xaml => new XamlRenderer(),
				GfxFormat.Eps => new EpsRenderer(),
				_ => throw new ArgumentOutOfRangeException(nameof(format), format, null)
			};
	}
}
