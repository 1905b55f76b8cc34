/*
 * Turns a file or stream into a PhotometryData. The public overloads settle the file type and meet
 * in the private Parse, which reads all lines and lets ReadLdt or ReadIes fill a fresh model and
 * return the distribution. It can then scale relative values to absolute, and it wraps the result
 * in one light-emitting object. The usual read errors become ParserException, and the zero-flux
 * check runs afterwards on the integrated flux. The AllowLuminousFluxZero flag lives on the
 * instance and holds for every later Parse.
 */
using Landeno.PhotometrySuite.Core.Enums;
using Landeno.PhotometrySuite.Core.Interfaces;
using Landeno.PhotometrySuite.Core.Models;
using Landeno.PhotometrySuite.Import.Abstractions;
using Landeno.PhotometrySuite.Import.Detector;
using Landeno.PhotometrySuite.Import.Enums;

namespace Landeno.PhotometrySuite.Import.Parser;

/// <summary>
/// Reads Eulumdat (LDT) and IES LM-63 (photometric type C) files into a PhotometryData whose
/// light output ratio follows the given LorReturnMode. A luminaire flux of zero is rejected unless
/// AllowLuminousFluxZero(true) was called.
/// </summary>
public class PhotometryParser(LorReturnMode lorReturnMode) : IPhotometryParser
{
    private readonly PhotometryFileTypeDetector _detector = new();
    private bool _allowLuminousFluxZero;

    public void AllowLuminousFluxZero(bool allow) => _allowLuminousFluxZero = allow;

    public IPhotometryData Parse(Stream stream, bool convertToAbsolute, double lorTolerance) =>
        Parse(stream, Validate.None, convertToAbsolute, lorTolerance);

    public IPhotometryData Parse(string file, Validate validate, bool convertToAbsolute, double lorTolerance)
    {
        // Opened outside the private Parse's try, so a missing or locked file throws its own
        // exception rather than ParserException; the stream is disposed after parsing returns.
        using var stream = File.OpenRead(file);
        var type = _detector.GetPhotometryTypeByExtension(file);
        // The extension decides only when it names Eulumdat or Ies; any other answer falls back to
        // the content.
        return Parse(stream, type is PhotometryFileType.Eulumdat or PhotometryFileType.Ies ? type : _detector.GetPhotometryTypeByContent(stream),
            convertToAbsolute, lorTolerance);
    }

    public IPhotometryData Parse(Stream stream, Validate validate, bool convertToAbsolute, double lorTolerance) =>
        Parse(stream, _detector.GetPhotometryTypeByContent(stream), convertToAbsolute, lorTolerance);

    private PhotometryData Parse(Stream stream, PhotometryFileType type, bool convertToAbsolute, double lorTolerance)
    {
        PhotometryData data;
        try
        {
            var lines = PhotometryText.ReadLines(stream);
            var model = new PhotometryModel();
            // Only Eulumdat and Ies have a reader; every other type throws NotSupportedException,
            // which the catch turns into ParserException.
            var read = type switch
            {
                PhotometryFileType.Eulumdat => ReadLdt(lines, model),
                PhotometryFileType.Ies => ReadIes(lines, model),
                _ => throw new NotSupportedException($"The file is no LDT or IES photometry ({type})."),
            };

            // Relative values are cd/klm: each is multiplied by Flux / Std.ReferenceFlux, so with
            // Flux three times the reference, 200 becomes 600. Without a positive flux the values
            // stay relative.
            if (convertToAbsolute && !read.IsAbsolute && read.Flux > 0)
            {
                read = read with { Values = read.Values.Select(v => v * read.Flux / Core.MathFunctions.Std.ReferenceFlux).ToArray(), IsAbsolute = true };
            }

            var distribution = new LightDistribution(null, read.CAngles, read.GAngles, read.Values, read.Symmetry, read.Flux,
                read.IsAbsolute, lorTolerance) { ConversionFactor = read.ConversionFactor };
            model.Leos.Add(new LightEmittingObject(distribution, read.Leo[0], read.Leo[1], read.Leo[2], read.Leo[3], read.Leo[4], read.Leo[5]));
            data = new PhotometryData(model, lorReturnMode);
        }
        catch (Exception e) when (e is FormatException or ArgumentException or NotSupportedException or IOException)
        {
            throw new ParserException($"Cannot read the photometry: {e.Message}", e);
        }

        // Outside the try, so this ParserException is not wrapped a second time; a negative
        // integrated sum is rejected like zero.
        if (!_allowLuminousFluxZero && data.Calculations.IntegratedFluxes.Sum <= 0)
        {
            throw new ParserException("The luminaire flux is zero.", new LuminaireFluxIsZeroException());
        }

        return data;
    }

    /// <summary>What a file gives for its light distribution; Leo: length, width, heights C0/C90/C180/C270 in mm.</summary>
    private sealed record Distribution(double[] CAngles, double[] GAngles, double[] Values, LdtSymmetry Symmetry,
        double Flux, bool IsAbsolute, double ConversionFactor, double[] Leo);

    /// <summary>
    /// LDT fields come one per line in a fixed order, so every read must stay in sequence; the
    /// distribution follows the lamp sets and direct ratios.
    /// </summary>
    private static Distribution ReadLdt(string[] lines, PhotometryModel model)
    {
        var reader = new LineReader(lines);
        model.Manufacturer = reader.Line();
        var ityp = reader.Int();
        var isym = reader.Int();
        var nc = reader.Int();
        reader.Number(); // Dc: the C angles follow in full
        var ng = reader.Int();
        reader.Number(); // Dg
        model.Metadata.ReportNumber = reader.Line();
        model.ProductName = reader.Line();
        model.ProductNumber = reader.Line();
        model.Metadata.Filename = reader.Line();
        reader.Line(); // date / user
        model.Length = reader.Number();
        model.Width = reader.Number();
        model.Height = reader.Number();
        var leo = reader.Numbers(6);
        reader.Number(); // downward flux fraction: the distribution gives it
        // The file gives the ratio in percent: 85 becomes 0.85.
        model.LightOutputRatio = reader.Number() / 100;
        var conversionFactor = reader.Number();
        model.Metadata.Tilt = reader.Number();
        // An ityp not defined in LdtGeometry becomes Other rather than an error.
        model.Geometry = Enum.IsDefined((LdtGeometry)ityp) ? (LdtGeometry)ityp : LdtGeometry.Other;

        // Lamp sets: each field holds one line per set. A negative lamp count marks absolute photometry.
        var sets = reader.Int();
        // Each field lists all sets before the next field starts, so these reads keep that order.
        // Counts are read as numbers: −2 gives an equipment count of 2 and marks the file
        // absolute.
        var counts = reader.Numbers(sets);
        var types = Enumerable.Range(0, sets).Select(_ => reader.Line()).ToArray();
        var fluxes = reader.Numbers(sets);
        var colours = Enumerable.Range(0, sets).Select(_ => reader.Line()).ToArray();
        var cris = Enumerable.Range(0, sets).Select(_ => reader.Line()).ToArray();
        var loads = reader.Numbers(sets);
        // Index k joins the six per-set arrays; the cast makes the list's element type
        // IEquipmentMutable.
        model.Equipments = Enumerable.Range(0, sets)
            .Select(k => (IEquipmentMutable)new Equipment((int)Math.Abs(counts[k]), types[k], fluxes[k], colours[k], cris[k], loads[k]))
            .ToList();
        model.DirectRatios = reader.Numbers(10);

        var cAngles = reader.Numbers(nc);
        var gAngles = reader.Numbers(ng);

        // Only 0..4 map to a symmetry; any other indicator ends the parse.
        var symmetry = isym is >= 0 and <= 4 ? (LdtSymmetry)isym : throw new FormatException($"Symmetry indicator {isym} is not 0..4.");
        var (first, last) = GivenPlanes(symmetry, nc);
        // GivenPlanes counts from 1, so m starts at first − 1, and m % nc wraps past the last
        // plane. Example, C2 with nc 24: planes 19..31 give indexes 18..23 then 0..6, 13 angles.
        // The nc == 0 test avoids a modulo by zero and yields angle 0.
        var given = Enumerable.Range(first - 1, last - first + 1)
            .Select(m => nc == 0 ? 0 : cAngles[m % nc]).ToArray();
        var values = reader.Numbers(given.Length * ng);
        // The flux is the sum over all lamp sets; one negative count makes the whole distribution
        // absolute.
        return new Distribution(given, gAngles, values, symmetry, fluxes.Sum(), counts.Any(c => c < 0), conversionFactor, leo);
    }

    /// <summary>
    /// IES comes in two parts: bracketed keyword lines up to TILT=, then numbers read as one token
    /// stream, whatever the line breaks.
    /// </summary>
    private static Distribution ReadIes(string[] lines, PhotometryModel model)
    {
        var keywords = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        var k = 0;
        var lastKey = "";
        for (; k < lines.Length && !lines[k].TrimStart().StartsWith("TILT=", StringComparison.OrdinalIgnoreCase); k++)
        {
            var line = lines[k].Trim();
            var close = line.IndexOf(']');
            // Lines not of the form [KEY]value, free text included, are skipped.
            if (!line.StartsWith('[') || close < 0)
            {
                continue;
            }

            var key = line[1..close];
            var value = line[(close + 1)..].Trim();
            // [MORE] continues the keyword before it.
            if (key.Equals("MORE", StringComparison.OrdinalIgnoreCase) && keywords.ContainsKey(lastKey))
            {
                keywords[lastKey] += " " + value;
            }
            else
            {
                // TryAdd keeps the first value of a repeated key, yet lastKey still moves to it,
                // so a later [MORE] extends that first value. A [MORE] before any keyword is
                // stored under MORE itself.
                keywords.TryAdd(lastKey = key, value);
            }
        }

        if (k == lines.Length)
        {
            throw new FormatException("The IES file has no TILT= line.");
        }

        // Drops the five characters of TILT=; any value other than INCLUDE reads no tilt block.
        var tilt = lines[k].Trim()[5..].Trim();
        var tokens = lines.Skip(k + 1).SelectMany(l => l.Split([' ', '\t', ','], StringSplitOptions.RemoveEmptyEntries)).ToArray();
        var reader = new LineReader(tokens);
        if (tilt.Equals("INCLUDE", StringComparison.OrdinalIgnoreCase))
        {
            // Lamp-to-luminaire geometry, then pairs of angles and factors: tilt is not applied.
            reader.Number();
            var pairs = reader.Int();
            reader.Numbers(2 * pairs);
        }

        var lamps = reader.Int();
        var lumensPerLamp = reader.Number();
        var multiplier = reader.Number();
        var nv = reader.Int();
        var nh = reader.Int();
        var photometricType = reader.Int();
        // Units type 1 is feet, 304.8 mm each; anything else counts as metres: 2 ft gives 609.6
        // mm.
        var toMm = reader.Int() == 1 ? 304.8 : 1000.0;
        // Width and length keep their sign for the round test below; the height is made positive.
        double width = reader.Number() * toMm, length = reader.Number() * toMm, height = Math.Abs(reader.Number() * toMm);
        // Example: multiplier 1, ballast factor 0.95 and ballast-lamp factor 1 give 0.95, which
        // scales every candela value.
        var factor = multiplier * reader.Number() * reader.Number(); // ballast factor, ballast-lamp factor
        var watts = reader.Number();
        // Vertical angles are the G angles and horizontal ones the C angles; the values come as nh
        // blocks of nv.
        var gAngles = reader.Numbers(nv);
        var cAngles = reader.Numbers(nh);
        var values = reader.Numbers(nv * nh);
        // Checked after all values are read, so a truncated file fails with a FormatException
        // first.
        if (photometricType != 1)
        {
            throw new NotSupportedException($"Photometric type {photometricType} is read only as type C (1).");
        }

        // Lumens per lamp -1 marks absolute photometry; otherwise the candelas refer to the lamps'
        // flux and are kept as cd/klm like LDT values.
        var isAbsolute = lumensPerLamp < 0;
        var flux = isAbsolute ? 0 : lamps * lumensPerLamp;
        // Relative values become cd/klm via factor × ReferenceFlux / flux: 2 lamps of 1000 lm give
        // flux 2000, so at factor 1 a value of 100 cd becomes 100 × ReferenceFlux / 2000. A flux
        // of 0 leaves only the factor and avoids a division by zero.
        var scale = isAbsolute || flux <= 0 ? factor : factor * Core.MathFunctions.Std.ReferenceFlux / flux;
        // Chosen from the first and last horizontal angle, compared exactly: one angle is C, 0..90
        // is C4, 0..180 is B, 90..270 is C2, and anything else, 0..360 included, is D.
        var symmetry = nh == 1 ? LdtSymmetry.C
            : cAngles[0] == 0 && cAngles[^1] == 90 ? LdtSymmetry.C4
            : cAngles[0] == 0 && cAngles[^1] == 180 ? LdtSymmetry.B
            : cAngles[0] == 90 && cAngles[^1] == 270 ? LdtSymmetry.C2
            : LdtSymmetry.D;

        model.Manufacturer = keywords.GetValueOrDefault("MANUFAC", "");
        model.ProductName = keywords.GetValueOrDefault("LUMINAIRE", "");
        model.ProductNumber = keywords.GetValueOrDefault("LUMCAT", "");
        model.Metadata.ReportNumber = keywords.GetValueOrDefault("TEST", "");
        // A negative width or length stands for a round opening; like LDT, it gets width 0.
        var round = width < 0 || length < 0;
        model.Geometry = round ? LdtGeometry.C_Plane_Circular : width == 0 && length == 0 ? LdtGeometry.Other : LdtGeometry.C_Plane_Rectangular;
        // The larger magnitude is the diameter: width −300 and length 0 give length 300 and width
        // 0.
        model.Length = round ? Math.Max(Math.Abs(width), Math.Abs(length)) : length;
        model.Width = round ? 0 : width;
        model.Height = height;
        model.Equipments = [new Equipment(lamps, keywords.GetValueOrDefault("LAMP", ""), flux, "", "", watts)];
        // The LEO takes the luminaire's length and width and its height for all four sides; the
        // conversion factor is fixed at 1.
        return new Distribution(cAngles, gAngles, values.Select(v => v * scale).ToArray(), symmetry, flux, isAbsolute, 1.0,
            [model.Length, model.Width, height, height, height, height]);
    }

    /// <summary>The planes an LDT file holds for its symmetry: Mc1..Mc2, counted from 1 and round the circle of nc planes.</summary>
    internal static (int First, int Last) GivenPlanes(LdtSymmetry symmetry, int nc) => symmetry switch
    {
        LdtSymmetry.C => (1, 1),
        LdtSymmetry.B => (1, nc / 2 + 1),
        LdtSymmetry.C2 => (3 * nc / 4 + 1, 3 * nc / 4 + 1 + nc / 2),
        LdtSymmetry.C4 => (1, nc / 4 + 1),
        _ => (1, nc),
    };

    /// <summary>Reads a file's fields one after the other: lines of LDT, tokens of IES.</summary>
    private sealed class LineReader(string[] items)
    {
        /// <summary>
        /// Index of the next unread entry; it advances on every read, even one that then fails to
        /// parse.
        /// </summary>
        private int _next;

        public string Line() => _next < items.Length
            ? items[_next++].Trim()
            : throw new FormatException($"The file ends after {items.Length} entries where more are due.");

        public double Number()
        {
            var text = Line();
            // Line() has already moved _next past the entry, so _next is that entry's position
            // counted from 1.
            return PhotometryText.TryNumber(text, out var value) ? value : throw new FormatException($"'{text}' (entry {_next}) is no number.");
        }

        /// <summary>
        /// The cast truncates toward zero: 3.7 gives 3 and −1.5 gives −1.
        /// </summary>
        public int Int() => (int)Number();

        /// <summary>
        /// ToArray forces the reads now and in order; a negative count makes Enumerable.Range throw
        /// ArgumentOutOfRangeException, an ArgumentException that Parse wraps.
        /// </summary>
        public double[] Numbers(int count) => Enumerable.Range(0, count).Select(_ => Number()).ToArray();
    }
}
