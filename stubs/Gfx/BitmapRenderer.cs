// Stand-in for the product's bitmap renderer: rasterises the SVG stand-in's drawing of the chart with
// SkiaSharp (through Svg.Skia) at the canvas's render size, as PNG (transparent ground) or JPEG (white).
using Landeno.PhotometrySuite.Charts.Abstractions.GfxBase;
using Landeno.PhotometrySuite.Gfx.Svg;
using SkiaSharp;
using Svg.Skia;

namespace Landeno.PhotometrySuite.Gfx.Bitmap;

public class BitmapRenderer(GfxFormat format) : SvgRenderer
{
    private readonly SKEncodedImageFormat _format = format switch
    {
        GfxFormat.Png => SKEncodedImageFormat.Png,
        GfxFormat.Jpeg => SKEncodedImageFormat.Jpeg,
        _ => throw new ArgumentOutOfRangeException(nameof(format), format, "PNG or JPEG only."),
    };

    protected override void Write(IViewport canvas, Stream stream)
    {
        using var svgText = new MemoryStream();
        base.Write(canvas, svgText);
        svgText.Position = 0;
        using var svg = new SKSvg();
        var picture = svg.Load(svgText) ?? throw new InvalidOperationException("The drawing did not load as SVG.");
        using var surface = SKSurface.Create(new SKImageInfo((int)Math.Ceiling(canvas.RenderWidth), (int)Math.Ceiling(canvas.RenderHeight)));
        surface.Canvas.Clear(_format == SKEncodedImageFormat.Jpeg ? SKColors.White : SKColors.Transparent);
        surface.Canvas.DrawPicture(picture);
        using var image = surface.Snapshot();
        using var data = image.Encode(_format, 90);
        data.SaveTo(stream);
    }
}
