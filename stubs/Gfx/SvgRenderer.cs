// Stand-in for the product's SVG renderer: writes the chart's Canvas (circles, polylines, texts) as
// an SVG document whose viewBox is the canvas's view box and whose size is its render size.
using System.Xml.Linq;
using Landeno.PhotometrySuite.Charts.Abstractions.GfxBase;
using Landeno.PhotometrySuite.Core.Enums;
using Landeno.PhotometrySuite.Core.Models;

namespace Landeno.PhotometrySuite.Gfx.Svg;

public class SvgRenderer : ChartRenderer
{
    private static readonly XNamespace Ns = "http://www.w3.org/2000/svg";

    protected override void Write(IViewport canvas, Stream stream)
    {
        var root = new XElement(Ns + "svg",
            new XAttribute("width", N(canvas.RenderWidth)), new XAttribute("height", N(canvas.RenderHeight)),
            new XAttribute("viewBox", $"{N(canvas.ViewBoxX)} {N(canvas.ViewBoxY)} {N(canvas.ViewBoxWidth)} {N(canvas.ViewBoxHeight)}"),
            Shapes(canvas.Childrens).Select(shape => Element(shape, canvas)).OfType<XElement>());
        Save(root, stream);
    }

    private static XElement? Element(IDrawable shape, IViewport canvas) => shape switch
    {
        Circle c => new XElement(Ns + "circle", new XAttribute("cx", N(c.X)), new XAttribute("cy", N(c.Y)), new XAttribute("r", N(c.Radius)),
            Paint(c.StrokeAndFillStyle)),
        Polyline p => new XElement(Ns + (p.IsClosed ? "polygon" : "polyline"),
            new XAttribute("points", string.Join(" ", p.Points.Select(q => $"{N(q.X)},{N(q.Y)}"))), Paint(p.StrokeAndFillStyle)),
        Text t => TextElement(t, canvas.PtToPx(t.FontSize)),
        _ => null,
    };

    private static XElement TextElement(Text t, double fontPx)
    {
        var (x, y) = Anchor(t, fontPx);
        return new XElement(Ns + "text", new XAttribute("x", N(x)), new XAttribute("y", N(y)),
            new XAttribute("font-family", t.FontFamily), new XAttribute("font-size", N(fontPx)),
            new XAttribute("font-weight", t.FontWeight == FontWeight.Bold ? "bold" : "normal"),
            new XAttribute("text-anchor", t.TextAlignment switch { TextAlignment.Left => "start", TextAlignment.Right => "end", _ => "middle" }),
            Colour("fill", t.FontColor), t.Content);
    }

    private static IEnumerable<XAttribute> Paint(StrokeAndFillStyle style)
    {
        foreach (var a in Colour("fill", style.FillColor))
            yield return a;
        if (!Visible(style.StrokeColor, style.Width))
        {
            yield return new XAttribute("stroke", "none");
            yield break;
        }

        foreach (var a in Colour("stroke", style.StrokeColor))
            yield return a;
        yield return new XAttribute("stroke-width", N(style.Width));
        if (style.DashArray is { } dash)
            yield return new XAttribute("stroke-dasharray", $"{N(dash.Solid)} {N(dash.Gap)}");
    }

    private static IEnumerable<XAttribute> Colour(string name, LandenoColor colour) => colour.A == 0
        ? [new XAttribute(name, "none")]
        : [new XAttribute(name, $"#{colour.R:X2}{colour.G:X2}{colour.B:X2}"), new XAttribute(name + "-opacity", N(colour.A / 255.0))];
}
