/*
 * Holds a ULD product and converts it to and from the ULD text format. Loading checks the marker
 * line, then a Reader fills this instance; saving writes the product as text. The checksum is a
 * CRC-32 of that text as WriteProduct writes it when handed the Checksum property's name.
 */
using UnifiedLuminaireDataTools.Abstract;
using UnifiedLuminaireDataTools.Abstract.DataItem;
using UnifiedLuminaireDataTools.Extensions;

namespace UnifiedLuminaireDataTools.Impl;

/// <summary>
/// A ULD product; its file format is described at <see cref="UldTextFormat"/>.
/// </summary>
public class UldProduct : IUldProduct
{
    public string Manufacturer { get; set; } = string.Empty;

    public IList<UldText> Texts { get; } = new List<UldText> { new() };

    public int ArticleId { get; set; }

    public UldReferencePlanes ReferencePlane { get; set; }

    public UldMountingTypes MountingType { get; set; }

    /// <summary>
    /// Every mounting type gets its own default parameters from the start, so a lookup by any enum
    /// value finds an entry.
    /// </summary>
    public IDictionary<UldMountingTypes, UldMountingParams> DefaultMountingParams { get; } =
        Enum.GetValues<UldMountingTypes>().ToDictionary(x => x, _ => new UldMountingParams());

    public UldCreatorFlag CreatorFlag { get; set; }

    public uint Checksum { get; set; }

    public IList<IUldDataItem> DataItems { get; } = new List<IUldDataItem>();

    public uint CalculateChecksum() =>
        Crc32.CreateCrc32(UldTextFormat.ToText(UldTextFormat.UldMarker, x => UldTextFormat.WriteProduct(x, this, nameof(Checksum))));

    public bool IsFileReadable(string file) => UldTextFormat.FirstLine(file) == UldTextFormat.UldMarker;

    public bool IsFileReadable(byte[] data) => UldTextFormat.FirstLine(data) == UldTextFormat.UldMarker;

    /// <summary>Replaces this product's data items with the file's; other fields take the file's values.</summary>
    public void LoadFile(string file)
    {
        var lines = File.ReadAllLines(file);
        // An empty file gives null here and is refused like any other file whose first line is not
        // the marker.
        if (lines.FirstOrDefault() != UldTextFormat.UldMarker)
        {
            throw new InvalidDataException($"{file} is no ULD file");
        }

        new UldTextFormat.Reader(() =>
        {
            // Clearing inside the factory drops the old items only when the reader asks for its
            // target, after the marker check has passed.
            DataItems.Clear();
            return this;
        }).Read(lines);
    }

    public void SaveFile(string file) =>
        File.WriteAllText(file, UldTextFormat.ToText(UldTextFormat.UldMarker, x => UldTextFormat.WriteProduct(x, this)));
}
