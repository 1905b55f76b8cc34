// Stand-in part shared by the renderer stand-ins (Gfx.Svg, .Eps, .Xaml, .Bitmap), which replace the
// product's own renderers: every IRenderer member over one Write of the chart's Canvas.
using Landeno.PhotometrySuite.Charts.Abstractions.GfxBase;
using Landeno.PhotometrySuite.Charts.Abstractions.Interfaces;
using Landeno.PhotometrySuite.Core.Models;

namespace Landeno.PhotometrySuite.Gfx;

public abstract class ChartRenderer : IRenderer
{
    /// <summary>Writes the drawing of the canvas's shapes (groups flattened) to the stream.</summary>
    protected abstract void Write(IViewport canvas, Stream stream);

    public void SaveToStream(IChart chart, Stream stream)
    {
        // Callers hand over charts they have not created (004's Exporter, 006's PictureRepository).
        if (chart.Canvas is null && !chart.Create())
            throw new InvalidOperationException($"{chart.GetType().Name} has nothing to draw.");
        Write(chart.Canvas!, stream);
    }

    public byte[] SaveToByteArray(IChart chart)
    {
        using var stream = new MemoryStream();
        SaveToStream(chart, stream);
        return stream.ToArray();
    }

    public void SaveToFile(IChart chart, string filepath, bool overrideFile)
    {
        var bytes = SaveToByteArray(chart);
        using var file = new FileStream(filepath, overrideFile ? FileMode.Create : FileMode.CreateNew);
        file.Write(bytes);
    }

    public bool TrySaveToStream(IChart chart, Stream stream) => Try(() => SaveToStream(chart, stream));

    public bool TrySaveToByteArray(IChart chart, out byte[]? byteArray)
    {
        byte[]? bytes = null;
        var done = Try(() => bytes = SaveToByteArray(chart));
        byteArray = bytes;
        return done;
    }

    public bool TrySaveToFile(IChart chart, string filepath, bool overrideFile) => Try(() => SaveToFile(chart, filepath, overrideFile));

    private static bool Try(Action action)
    {
        try
        {
            action();
            return true;
        }
        catch (Exception e) when (e is IOException or UnauthorizedAccessException or ArgumentException or InvalidOperationException)
        {
            return false;
        }
    }

    protected static IEnumerable<IDrawable> Shapes(IEnumerable<IDrawable> drawables) =>
        drawables.SelectMany(d => d is IGroup group ? Shapes(group.Elements) : [d]);

    /// <summary>Where a text's baseline goes: its alignment's edge, a third of the font below the box's middle.</summary>
    protected static (double X, double Y) Anchor(Text text, double fontPx) =>
        (text.TextAlignment switch
        {
            Core.Enums.TextAlignment.Left => text.X,
            Core.Enums.TextAlignment.Right => text.X + text.Width,
            _ => text.X + text.Width / 2,
        }, text.Y + text.Height / 2 + fontPx / 3);

    /// <summary>Saves XML as UTF-8 without a byte-order mark, so the bytes decode to the markup alone.</summary>
    protected static void Save(System.Xml.Linq.XElement root, Stream stream)
    {
        using var writer = System.Xml.XmlWriter.Create(stream, new System.Xml.XmlWriterSettings { Encoding = new System.Text.UTF8Encoding(false), Indent = true });
        root.Save(writer);
    }

    protected static string N(double value) => (Math.Round(value, 3) + 0.0).ToString(System.Globalization.CultureInfo.InvariantCulture);

    protected static bool Visible(LandenoColor color, double width = 1) => color.A > 0 && width > 0;
}
