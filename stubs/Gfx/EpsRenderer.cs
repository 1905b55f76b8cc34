// Stand-in for the product's EPS renderer: writes the chart's Canvas as Encapsulated PostScript, one
// point per canvas unit, the view box scaled to the render size. PostScript has no transparency, so
// colours are blended onto white by their alpha, and fully transparent ones are left out.
using System.Text;
using Landeno.PhotometrySuite.Charts.Abstractions.GfxBase;
using Landeno.PhotometrySuite.Core.Enums;
using Landeno.PhotometrySuite.Core.Models;

namespace Landeno.PhotometrySuite.Gfx.Eps;

public class EpsRenderer : ChartRenderer
{
    protected override void Write(IViewport canvas, Stream stream)
    {
        int width = (int)Math.Ceiling(canvas.RenderWidth), height = (int)Math.Ceiling(canvas.RenderHeight);
        var ps = new StringBuilder();
        ps.Append($"%!PS-Adobe-3.0 EPSF-3.0\n%%BoundingBox: 0 0 {width} {height}\n%%EndComments\n");
        // Helvetica re-encoded as Latin-1, the encoding the text is written in (for ° and the like).
        foreach (var name in new[] { "Helvetica", "Helvetica-Bold" })
            ps.Append($"/{name} findfont dup length dict begin {{1 index /FID ne {{def}} {{pop pop}} ifelse}} forall /Encoding ISOLatin1Encoding def currentdict end /{name}-L1 exch definefont pop\n");
        // Canvas coordinates run downward: flip y, then map the view box onto the page.
        ps.Append($"0 {height} translate {N(canvas.RenderWidth / canvas.ViewBoxWidth)} {N(-canvas.RenderHeight / canvas.ViewBoxHeight)} scale {N(-canvas.ViewBoxX)} {N(-canvas.ViewBoxY)} translate\n");
        foreach (var shape in Shapes(canvas.Childrens))
        {
            switch (shape)
            {
                case Circle c:
                    Paint(ps, $"newpath {N(c.X + c.Radius)} {N(c.Y)} moveto {N(c.X)} {N(c.Y)} {N(c.Radius)} 0 360 arc closepath", c.StrokeAndFillStyle);
                    break;
                case Polyline p when p.Points.Count > 0:
                    var path = "newpath " + string.Join(" ", p.Points.Select((q, i) => $"{N(q.X)} {N(q.Y)} {(i == 0 ? "moveto" : "lineto")}"));
                    Paint(ps, p.IsClosed ? path + " closepath" : path, p.StrokeAndFillStyle, p.IsClosed);
                    break;
                case Text t when Visible(t.FontColor):
                    double size = canvas.PtToPx(t.FontSize);
                    var (x, y) = Anchor(t, size);
                    var font = t.FontWeight == FontWeight.Bold ? "Helvetica-Bold-L1" : "Helvetica-L1";
                    var content = Escape(t.Content);
                    // The text is flipped back upright at its anchor and moved by its width as aligned.
                    var shift = t.TextAlignment switch { TextAlignment.Left => "0", TextAlignment.Right => "w neg", _ => "w 2 div neg" };
                    ps.Append($"gsave {Rgb(t.FontColor)} /{font} findfont {N(size)} scalefont setfont {N(x)} {N(y)} translate 1 -1 scale ({content}) stringwidth pop /w exch def {shift} 0 moveto ({content}) show grestore\n");
                    break;
            }
        }

        ps.Append("showpage\n%%EOF\n");
        stream.Write(Encoding.Latin1.GetBytes(ps.ToString()));
    }

    private static void Paint(StringBuilder ps, string path, StrokeAndFillStyle style, bool fill = true)
    {
        if (fill && Visible(style.FillColor))
            ps.Append($"{path} {Rgb(style.FillColor)} fill\n");
        if (Visible(style.StrokeColor, style.Width))
        {
            var dash = style.DashArray is { } d ? $"[{N(d.Solid)} {N(d.Gap)}] 0" : "[] 0";
            ps.Append($"{path} {Rgb(style.StrokeColor)} {N(style.Width)} setlinewidth {dash} setdash stroke\n");
        }
    }

    private static string Rgb(LandenoColor c)
    {
        double Blend(byte v) => (255 - (255 - v) * c.A / 255.0) / 255;
        return $"{N(Blend(c.R))} {N(Blend(c.G))} {N(Blend(c.B))} setrgbcolor";
    }

    private static string Escape(string text) =>
        text.Replace("\\", "\\\\").Replace("(", "\\(").Replace(")", "\\)");
}
