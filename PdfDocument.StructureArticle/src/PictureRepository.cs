/*
 * Turns Structure File contents into strings for the PDF: picture bytes become line-wrapped
 * Base64, and photometry bytes are parsed and drawn as a 550×550 polar LDC chart rendered as SVG
 * text. Chart errors are logged and yield null instead of throwing.
 */
using System;
using System.IO;
using System.Text;
using Landeno.PhotometrySuite.Charts;
using Landeno.PhotometrySuite.Charts.Abstractions.GfxBase;
using Landeno.PhotometrySuite.Charts.Abstractions.Settings;
using Landeno.PhotometrySuite.Charts.LightDistributionChart;
using Landeno.PhotometrySuite.Core.Enums;
using Landeno.PhotometrySuite.Gfx.FormatExtensions;
using Landeno.PhotometrySuite.Import.Parser;
using Microsoft.Extensions.Logging;
using Structure;
using File = Structure.File;

namespace PdfDocument.StructureArticle;

internal class PictureRepository
{
    private readonly ILogger logger;

    public PictureRepository(ILogger logger)
    {
        this.logger = logger;
    }

    public string GetImageAsBase64String(File pictureFile)
    {
        // InsertLineBreaks wraps the Base64 text every 76 characters; a null file or null content
        // throws to the caller.
        return Convert.ToBase64String(pictureFile.BinaryContent, Base64FormattingOptions.InsertLineBreaks);
    }

    public string GetPolarLdcAsSvg(File ldcFile, int flux)
    {
        try
        {
            using var stream = new MemoryStream(ldcFile.BinaryContent);
            var ldcParser = new PhotometryParser(LorReturnMode.ReturnAny);
            var ldcSettings = new PolarLdcSettings
            {
                DrawFrame = false,
                FontSizeNormalInPt = 12,
                FontSizeSmallInPt = 12,
                FontSizeHugeInPt = 12,
                Dimensions = new CanvasSize(550, 550),
            };

            // A flux of 0 or less leaves OtherFlux as the settings object already has it.
            if (flux > 0)
            {
                ldcSettings.OtherFlux = flux;
            }

            var photometry = ldcParser.Parse(stream, false, 0.05);

            var chart = new PolarLdcChart(photometry, ldcSettings);
            var svg = GfxFormat.Svg.GetRenderer().SaveToByteArray(chart);
            return Encoding.UTF8.GetString(svg);
        }
        catch (OverflowException e)
        {
            // Overflow during parsing or drawing is logged with its own message, and any other
            // error with a general one.
            logger.LogError(e, "File is not a valid photometry file");
        }
        catch (Exception exception)
        {
            logger.LogError(exception, "An error occurred while processing the photometry file");
        }
        // Reached only after a logged error, so callers get null instead of SVG text.
        return null;
    }
}
