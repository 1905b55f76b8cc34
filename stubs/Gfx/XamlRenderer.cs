// Stand-in for the product's XAML renderer: writes the chart's Canvas as a WPF Viewbox holding a Canvas
// of the view box's size with Ellipse, Polyline/Polygon and TextBlock elements.
using System.Xml.Linq;
using Landeno.PhotometrySuite.Charts.Abstractions.GfxBase;
using Landeno.PhotometrySuite.Core.Enums;
using Landeno.PhotometrySuite.Core.Models;

namespace Landeno.PhotometrySuite.Gfx.Xaml;

public class XamlRenderer : ChartRenderer
{
    private static readonly XNamespace Ns = "http://schemas.microsoft.com/winfx/2006/xaml/presentation";

    protected override void Write(IViewport canvas, Stream stream)
    {
        // The inner canvas is moved by the view box's origin, so view-box coordinates land at its top left.
        var inner = new XElement(Ns + "Canvas", new XAttribute("Width", N(canvas.ViewBoxWidth)), new XAttribute("Height", N(canvas.ViewBoxHeight)),
            new XAttribute("RenderTransform", $"1 0 0 1 {N(-canvas.ViewBoxX)} {N(-canvas.ViewBoxY)}"),
            Shapes(canvas.Childrens).Select(shape => Element(shape, canvas)).OfType<XElement>());
        Save(new XElement(Ns + "Viewbox", new XAttribute("Width", N(canvas.RenderWidth)), new XAttribute("Height", N(canvas.RenderHeight)), inner), stream);
    }

    private static XElement? Element(IDrawable shape, IViewport canvas) => shape switch
    {
        Circle c => new XElement(Ns + "Ellipse", new XAttribute("Canvas.Left", N(c.X - c.Radius)), new XAttribute("Canvas.Top", N(c.Y - c.Radius)),
            new XAttribute("Width", N(2 * c.Radius)), new XAttribute("Height", N(2 * c.Radius)), Paint(c.StrokeAndFillStyle)),
        Polyline p => new XElement(Ns + (p.IsClosed ? "Polygon" : "Polyline"),
            new XAttribute("Points", string.Join(" ", p.Points.Select(q => $"{N(q.X)},{N(q.Y)}"))), Paint(p.StrokeAndFillStyle)),
        Text t => new XElement(Ns + "TextBlock", new XAttribute("Canvas.Left", N(t.X)), new XAttribute("Canvas.Top", N(t.Y)),
            new XAttribute("Width", N(t.Width)), new XAttribute("Height", N(t.Height)),
            new XAttribute("FontFamily", t.FontFamily), new XAttribute("FontSize", N(canvas.PtToPx(t.FontSize))),
            new XAttribute("FontWeight", t.FontWeight == FontWeight.Bold ? "Bold" : "Normal"),
            new XAttribute("TextAlignment", t.TextAlignment.ToString()), new XAttribute("Foreground", t.FontColor.ToString()), t.Content),
        _ => null,
    };

    private static IEnumerable<XAttribute> Paint(StrokeAndFillStyle style)
    {
        yield return new XAttribute("Fill", style.FillColor.ToString());
        if (!Visible(style.StrokeColor, style.Width))
            yield break;
        yield return new XAttribute("Stroke", style.StrokeColor.ToString());
        yield return new XAttribute("StrokeThickness", N(style.Width));
        // WPF counts dashes in stroke widths.
        if (style.DashArray is { } dash)
            yield return new XAttribute("StrokeDashArray", $"{N(dash.Solid / style.Width)} {N(dash.Gap / style.Width)}");
    }
}
