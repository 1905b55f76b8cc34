using System.Globalization;
using System.Text;

namespace Landeno.PhotometrySuite.Import;

/// <summary>
/// Text of a photometry file: UTF-8 when it decodes as such, else Latin-1 (older LDT files).
/// </summary>
internal static class PhotometryText
{
    public static string[] ReadLines(Stream stream)
    {
        using var buffer = new MemoryStream();
        stream.CopyTo(buffer);
        var bytes = buffer.ToArray();
        string text;
        try
        {
            text = new UTF8Encoding(false, true).GetString(bytes);
        }
        catch (DecoderFallbackException)
        {
            text = Encoding.Latin1.GetString(bytes);
        }

        return text.TrimStart('\uFEFF').Split('\n').Select(l => l.TrimEnd('\r')).ToArray();
    }

    /// <summary>A number written with a decimal point or comma.</summary>
    public static bool TryNumber(string text, out double value) =>
        double.TryParse(text.Trim().Replace(',', '.'), NumberStyles.Float, CultureInfo.InvariantCulture, out value);
}
