/*
 * Builds a datasheet PDF end to end: a throwaway catalogue, an in-memory Article pointing at its
 * rows, and PdfCreator writing to a temp file. The catalogue holds a photometry file, a mounting
 * type and attribute rows. CreateSheet takes a variant that blanks the English name, drops the
 * second group or breaks the photometry bytes. It returns the PDF as text together with the
 * error-level messages ListLogger collected. The tests check that the title and image appear, and
 * that a broken part is logged without stopping the sheet.
 */
using System.Text;
using Microsoft.Extensions.Logging;
using PdfDocument.Model;
using PdfDocument.StructureArticle;
using Structure;
using File = Structure.File;

namespace Program.Tests;

public class DatasheetCreatorTests
{
    /// <summary>Keeps what is logged, to see which step of the sheet failed.</summary>
    private sealed class ListLogger : ILogger
    {
        public List<string> Errors { get; } = [];
        public IDisposable? BeginScope<TState>(TState state) where TState : notnull => null;
        public bool IsEnabled(LogLevel logLevel) => true;
        public void Log<TState>(LogLevel logLevel, EventId eventId, TState state, Exception? exception, Func<TState, Exception?, string> formatter)
        {
            // Only Error and Critical entries are kept.
            if (logLevel >= LogLevel.Error)
                Errors.Add(formatter(state, exception));
        }
    }

    private static (string Pdf, List<string> Errors) CreateSheet(string variant)
    {
        // For "bad-ldc", PNG bytes stand where photometry is expected, so parsing them fails.
        var ldc = System.IO.File.ReadAllBytes(variant == "bad-ldc" ? "data/datasheet-picture.png" : "data/datasheet.ldt");
        var dba = new DBA(TestCatalogue.Create(
            ("INSERT INTO Files VALUES (101, 3, 'a.ldt', @p0)", [ldc]),
            ("INSERT INTO MountingTypes VALUES (2, 1, 0, 'Surface mounted')", []),
            ("INSERT INTO LS_Attribute VALUES (1, '3e76e2c678d54090ad506d147a37df5e', 'height'), (2, '9e40b171b6f840afa4bb35c3de401aa3', 'diameter')", []),
            ("INSERT INTO LS_AttributeValues VALUES (7, 1, 0.05), (7, 2, 0.2)", [])));
        dba.OpenDBConnection();
        var gear = new Equipment { ID = 1, NoLamps = 2, TotalLoad = 20 };
        var article = new Article
        {
            ID = 7,
            Names = { [0] = "Round 200", [1033] = variant == "no-name" ? " " : "Round 200 downlight" },
            Picture = new File { BinaryContent = System.IO.File.ReadAllBytes("data/datasheet-picture.png") },
            Groups = [new() { NodeSubType = 8, Names = { [0] = "Round" } }, .. variant == "no-group2" ? Array.Empty<Node>() : [new() { NodeSubType = 9, Names = { [0] = "Downlights" } }]],
            MountingNode = new Mounting { MountingType = 2, LandenoDefined = true },
            DataItems = [new() { LEOList = [new() { LightEmittingSurface = new() { LDC = new File { ID = 101 } }, LampData = new() { Equip = gear, Lamp = new() { LampData = new() { Flux = 1000 } } } }] }],
        };
        var logger = new ListLogger();
        var path = Path.Combine(Path.GetTempPath(), $"sheet-{Guid.NewGuid():N}.pdf");
        // The sheet is made for language 1033, so the English name is the title.
        new PdfCreator(dba, new PdfManufacturerInfo { Name = "Lumen Works" }, logger).CreatePdf(article, 1033, path);
        // Latin-1 maps each byte to one character, so the PDF markers survive as text for
        // Contains.
        return (Encoding.Latin1.GetString(System.IO.File.ReadAllBytes(path)), logger.Errors);
    }

    [Fact]
    public void Datasheet_of_an_article_with_picture_and_photometry_is_written_without_errors()
    {
        var (pdf, errors) = CreateSheet("full");
        Assert.Empty(errors);
        Assert.Contains("/Title (Round 200 downlight)", pdf);
        Assert.Contains("/Subtype /Image", pdf);
    }

    [Theory]
    [InlineData("no-name", "/Title (Round 200)", null)]
    [InlineData("no-group2", "/Title (Round 200 downlight)", "Can't create PdfArticle for article 7")]
    [InlineData("bad-ldc", "/Title (Round 200 downlight)", "photometry file")]
    public void Datasheet_is_still_written_when_a_part_is_missing(string variant, string title, string? error)
    {
        var (pdf, errors) = CreateSheet(variant);
        Assert.Contains(title, pdf);
        if (error == null)
            Assert.Empty(errors);
        else
            Assert.Contains(errors, e => e.Contains(error));
    }
}
