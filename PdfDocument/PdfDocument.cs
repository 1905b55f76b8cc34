/*
 * Lays out the sheet top to bottom with SkiaSharp's PDF backend. CreatePdfAndSaveToFile opens the
 * document and the first page, and the helpers share a cursor: y is the top of the next line,
 * WriteWrapped and DrawPictures advance it, and EnsureRoom ends the page and starts another when a
 * block would cross the bottom margin. document and canvas exist only during that call, so calls
 * on one instance must not overlap; the paints live until Dispose.
 */
using Landeno.PlugInComponents.Translations;
using Microsoft.Extensions.Logging;
using PdfDocument.Model;
using SkiaSharp;
using Svg.Skia;

namespace PdfDocument;

/// <summary>
/// Writes an article datasheet as a one-column A4 PDF: manufacturer head, article texts, picture
/// and polar diagram side by side, properties, equipment. Serves until disposed.
/// </summary>
public sealed class PdfDocument : IDisposable
{
    /// <summary>
    /// A4 in points, 595 × 842; the content width is 595 − 80 = 515.
    /// </summary>
    private const float PageWidth = 595, PageHeight = 842, Margin = 40, ContentWidth = PageWidth - 2 * Margin;
    /// <summary>
    /// Two 250-point boxes side by side leave a 15-point gap.
    /// </summary>
    private const float BoxSize = 250, Gap = ContentWidth - 2 * BoxSize;

    private readonly ILogger logger;
    private readonly SKPaint textPaint = new() { Color = SKColors.Black, IsAntialias = true };
    private readonly SKPaint greyPaint = new() { Color = new SKColor(0x60, 0x60, 0x60), IsAntialias = true };
    private readonly SKPaint linePaint = new() { Color = new SKColor(0xA0, 0xA0, 0xA0), StrokeWidth = 0.5f, IsStroke = true };
    private bool disposed;

    // The page being written and where the next line goes.
    private SKDocument? document;
    private SKCanvas? canvas;
    /// <summary>
    /// Distance in points from the page top to the top of the next line.
    /// </summary>
    private float y;

    public PdfDocument(ILogger logger)
    {
        this.logger = logger;
    }

    /// <summary>
    /// Writes the sheet to <paramref name="pdfFilePath"/> in the font family given (the default font
    /// when null or not installed), labels in the language of <paramref name="langId"/>. A picture or
    /// diagram that cannot be read is left out and logged.
    /// </summary>
    public void CreatePdfAndSaveToFile(PdfArticle article, PdfManufacturerInfo manufacturerInfo, string pdfFilePath, string? font, int langId)
    {
        ObjectDisposedException.ThrowIf(disposed, this);
        // bold takes the family that regular actually resolved to, so both faces match even after
        // a fallback.
        using var regular = SKTypeface.FromFamilyName(font);
        using var bold = SKTypeface.FromFamilyName(regular.FamilyName, SKFontStyle.Bold);
        using var stream = new SKFileWStream(pdfFilePath);
        // IsValid is false when the file cannot be opened for writing.
        if (!stream.IsValid)
            throw new IOException($"Cannot write {pdfFilePath}.");
        // The using disposes the document at the end of the block, after Close; the field is
        // cleared below.
        using (document = SKDocument.CreatePdf(stream, SKDocumentPdfMetadata.Default with { Title = article.Name, Creator = manufacturerInfo.Name }))
        {
            NewPage();
            using var title = new SKFont(bold, 18);
            using var heading = new SKFont(bold, 12);
            using var strong = new SKFont(bold, 10);
            using var normal = new SKFont(regular, 10);
            using var small = new SKFont(regular, 8.5f);
            using var head = new SKFont(bold, 14);

            // Head: the manufacturer, ruled off from the article.
            WriteWrapped(manufacturerInfo.Name, head, textPaint);
            // Address lines come without blanks, and the website is always the last line.
            foreach (var line in Lines(manufacturerInfo.Address).Append(manufacturerInfo.Website))
                WriteWrapped(line, small, greyPaint);
            Rule();

            WriteWrapped(article.Name, title, textPaint);
            WriteWrapped($"{Translations.Get("ArticleNumber", langId)}: {article.Number}", normal, greyPaint);
            y += 4;
            WriteWrapped(article.Description, normal, textPaint);
            y += 8;

            DrawPictures(article, heading, langId);

            // MountigType is the article's property name as it stands; blank values print nothing.
            WriteProperty("MountingType", article.MountigType);
            WriteProperty("IP", article.IP);
            WriteProperty("IK", article.IK);
            WriteProperty("Dimensions", article.Dimensions);
            WriteProperty("Group1", article.Group1);
            WriteProperty("Group2", article.Group2);

            if (article.Equipment.Count > 0)
            {
                y += 8;
                WriteWrapped(Translations.Get("Equipment", langId), heading, textPaint);
                Rule();
                foreach (var equipment in article.Equipment)
                {
                    // An equipment without a name prints one MoreEquipment line and none of its
                    // technical info.
                    if (string.IsNullOrEmpty(equipment.Name))
                    {
                        WriteWrapped(Translations.Get("MoreEquipment", langId), normal, greyPaint);
                        continue;
                    }
                    WriteWrapped(equipment.Name, strong, textPaint);
                    foreach (var line in Lines(equipment.TechnicalInfo))
                        WriteWrapped(line, normal, greyPaint);
                    y += 4;
                }
            }

            // EndPage closes the last page, and Close finishes the PDF into the stream before both
            // are disposed.
            document.EndPage();
            document.Close();

            // Reserves one line first so the label and the value's first line share a page; the
            // value wraps in the column from Margin + 130, which is 385 points wide.
            void WriteProperty(string label, string value)
            {
                if (string.IsNullOrWhiteSpace(value))
                    return;
                EnsureRoom(normal.Spacing);
                canvas!.DrawText(Translations.Get(label, langId), Margin, y + normal.Size, SKTextAlign.Left, normal, greyPaint);
                WriteWrapped(value, normal, textPaint, Margin + 130);
            }
        }
        document = null;
        canvas = null;
    }

    private void DrawPictures(PdfArticle article, SKFont heading, int langId)
    {
        // Reserves the heading and a full box at once, so neither box is split across pages.
        EnsureRoom(BoxSize + heading.Spacing);
        var top = y;
        if (!string.IsNullOrWhiteSpace(article.ArticlePicture))
        {
            try
            {
                // A bad Base64 string and undecodable data both surface as FormatException, the
                // only type caught here.
                using var image = SKImage.FromEncodedData(Convert.FromBase64String(article.ArticlePicture))
                                  ?? throw new FormatException("The picture is no image the PDF can show.");
                // Fits the box and keeps the aspect ratio, enlarging small pictures too: 500 × 250
                // gives scale 0.5, so 250 × 125, centred with 62.5 points above and below.
                var scale = Math.Min(BoxSize / image.Width, BoxSize / image.Height);
                var (w, h) = (image.Width * scale, image.Height * scale);
                // Starts heading.Spacing lower, so the picture lines up with the diagram under its
                // heading.
                canvas!.DrawImage(image, SKRect.Create(Margin + (BoxSize - w) / 2, top + heading.Spacing + (BoxSize - h) / 2, w, h), new SKSamplingOptions(SKFilterMode.Linear));
            }
            catch (FormatException e)
            {
                logger.LogWarning(e, "The article picture is left out");
            }
        }
        // A non-null but unreadable Ldc still gets its heading; any exception while drawing it is
        // logged.
        if (article.Ldc != null)
        {
            var left = Margin + BoxSize + Gap;
            canvas!.DrawText(Translations.Get("LightDistribution", langId), left, top + heading.Size, SKTextAlign.Left, heading, textPaint);
            try
            {
                using var svg = new SKSvg();
                var picture = svg.FromSvg(article.Ldc) ?? throw new FormatException("The diagram is no SVG.");
                var bounds = picture.CullRect;
                var scale = Math.Min(BoxSize / bounds.Width, BoxSize / bounds.Height);
                // Save and Restore keep the transform local: move to the box, scale, then shift
                // the picture's cull rectangle to the origin, so its top-left corner lands on the
                // box corner.
                canvas.Save();
                canvas.Translate(left, top + heading.Spacing);
                canvas.Scale(scale);
                canvas.Translate(-bounds.Left, -bounds.Top);
                canvas.DrawPicture(picture);
                canvas.Restore();
            }
            catch (Exception e)
            {
                logger.LogWarning(e, "The polar diagram is left out");
            }
        }
        // The cursor moves below both boxes whether or not anything was drawn.
        y = top + heading.Spacing + BoxSize + 12;
    }

    /// <summary>Writes the text from <paramref name="x"/> to the right margin, wrapped.</summary>
    private void WriteWrapped(string text, SKFont font, SKPaint paint, float x = Margin)
    {
        // Each wrapped line checks its own room, so a long text may continue on the next page.
        foreach (var line in Wrap(text, font, PageWidth - Margin - x))
        {
            EnsureRoom(font.Spacing);
            canvas!.DrawText(line, x, y + font.Size, SKTextAlign.Left, font, paint);
            y += font.Spacing;
        }
    }

    private void Rule()
    {
        y += 3;
        canvas!.DrawLine(Margin, y, PageWidth - Margin, y, linePaint);
        y += 6;
    }

    private void NewPage()
    {
        canvas = document!.BeginPage(PageWidth, PageHeight);
        y = Margin;
    }

    /// <summary>Starts a new page when the next <paramref name="height"/> points do not fit.</summary>
    private void EnsureRoom(float height)
    {
        // The last usable y is 842 − 40 = 802: at y 790 a 12-point line fits, while a 13-point one
        // starts a new page.
        if (y + height <= PageHeight - Margin)
            return;
        document!.EndPage();
        NewPage();
    }

    /// <summary>
    /// Splits at CRLF or LF, trims each line and drops blank ones, so no empty line is ever
    /// returned.
    /// </summary>
    private static IEnumerable<string> Lines(string text) =>
        text.Split(["\r\n", "\n"], StringSplitOptions.TrimEntries | StringSplitOptions.RemoveEmptyEntries);

    /// <summary>Breaks text into lines at spaces so that each fits the width (a longer word stands alone).</summary>
    private static IEnumerable<string> Wrap(string text, SKFont font, float width)
    {
        // Paragraphs come from Lines, so blank ones vanish and empty text yields nothing.
        foreach (var paragraph in Lines(text))
        {
            var line = string.Empty;
            foreach (var word in paragraph.Split(' ', StringSplitOptions.RemoveEmptyEntries))
            {
                var candidate = line.Length == 0 ? word : line + " " + word;
                // Greedy: a line breaks only when the next word would exceed the width, and the
                // test on line.Length always places the first word, so a word wider than the
                // column gets a line of its own.
                if (line.Length > 0 && font.MeasureText(candidate) > width)
                {
                    yield return line;
                    candidate = word;
                }
                line = candidate;
            }
            yield return line;
        }
    }

    public void Dispose()
    {
        // A second Dispose does nothing; document and canvas need nothing here, because they exist
        // only inside a call.
        if (disposed)
            return;
        disposed = true;
        textPaint.Dispose();
        greyPaint.Dispose();
        linePaint.Dispose();
    }
}
