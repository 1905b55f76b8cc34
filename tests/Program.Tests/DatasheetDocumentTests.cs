/*
 * Writes datasheets directly from a PdfArticle model with PdfDocument, without a catalogue, and
 * reads the output back as Latin-1 text to look for PDF markers. PngBase64 makes a small
 * solid-colour PNG in memory with SkiaSharp; Svg is a minimal circle used as the
 * light-distribution diagram. Write saves to a temp file with a fixed manufacturer, font and
 * language 1031. It reuses a given document or makes a new one.
 */
using System.Text;
using Microsoft.Extensions.Logging.Abstractions;
using PdfDocument.Model;
using SkiaSharp;

namespace Program.Tests;

public class DatasheetDocumentTests
{
    private const string Svg = "<svg xmlns='http://www.w3.org/2000/svg' width='100' height='100'><circle cx='50' cy='50' r='40' fill='none' stroke='red'/></svg>";

    internal static string PngBase64()
    {
        using var bitmap = new SKBitmap(40, 20);
        bitmap.Erase(SKColors.SteelBlue);
        using var data = bitmap.Encode(SKEncodedImageFormat.Png, 100);
        // The Base64 text contains line breaks, so the reader must accept them.
        return Convert.ToBase64String(data.ToArray(), Base64FormattingOptions.InsertLineBreaks);
    }

    private static string Write(PdfArticle article, PdfDocument.PdfDocument? document = null)
    {
        var path = Path.Combine(Path.GetTempPath(), $"datasheet-{Guid.NewGuid():N}.pdf");
        document ??= new PdfDocument.PdfDocument(NullLogger.Instance);
        document.CreatePdfAndSaveToFile(article, new PdfManufacturerInfo { Name = "Lumen Works" }, path, "DejaVu Sans", 1031);
        return Encoding.Latin1.GetString(System.IO.File.ReadAllBytes(path));
    }

    [Fact]
    public void Datasheet_embeds_the_picture_and_spills_long_equipment_to_a_second_page()
    {
        var pdf = Write(new PdfArticle { Name = "Downlight", ArticlePicture = PngBase64(), Ldc = Svg });
        Assert.StartsWith("%PDF", pdf);
        Assert.Contains("/Subtype /Image", pdf);
        // The page tree counts one page.
        Assert.Contains("/Count 1", pdf);

        var equipment = Enumerable.Range(1, 11).Select(i => new PdfEquipment { Name = $"{i}x LED", TechnicalInfo = "10W \r\n1000lm \r\n3000K" });
        // Eleven entries, each with three lines of technical info, plus an empty entry fill more
        // than one page, so the count becomes 2.
        Assert.Contains("/Count 2", Write(new PdfArticle { Name = "Long", Equipment = [.. equipment, new PdfEquipment()] }));
    }

    [Fact]
    public void Unreadable_picture_or_diagram_is_left_out_and_the_sheet_still_written()
    {
        // Neither the picture string nor the cut-off SVG can be read as an image.
        var pdf = Write(new PdfArticle { Name = "Broken", ArticlePicture = "bm90IGFuIGltYWdl", Ldc = "<svg" });
        Assert.StartsWith("%PDF", pdf);
        Assert.DoesNotContain("/Subtype /Image", pdf);
    }

    [Fact]
    public void Disposed_document_writes_no_more_sheets()
    {
        var document = new PdfDocument.PdfDocument(NullLogger.Instance);
        document.Dispose();
        // After Dispose, writing throws ObjectDisposedException.
        Assert.Throws<ObjectDisposedException>(() => Write(new PdfArticle(), document));
    }
}
