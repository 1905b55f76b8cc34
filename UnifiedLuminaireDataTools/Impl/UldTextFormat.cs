/*
 * Converts product trees to the sectioned text and back by reflection. Writing walks each product
 * parent first, and Section prints every public settable property that IsStored accepts, formatted
 * by Format. Reading passes lines to a Reader: Open creates the object named by each header and
 * attaches it to the last object opened at the level above, and Set applies Parse to each
 * Property=value line. Format and Parse are a pair, and so are Escape and Unescape, so a change to
 * one needs the other. The Reader computes derived photometry only after every line is read.
 */
using System.Globalization;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using M3DToolBox.Abstract;
using M3DToolBox.Impl;
using M3DToolBox.Impl.MathTypes;
using UnifiedLuminaireDataTools.Abstract;
using UnifiedLuminaireDataTools.Abstract.LightEmittingObj;
using UnifiedLuminaireDataTools.Extensions;
using UnifiedLuminaireDataTools.Impl.DataItem;
using UnifiedLuminaireDataTools.Impl.LampData;
using UnifiedLuminaireDataTools.Impl.LightEmittingObj;
using UnifiedLuminaireDataTools.Impl.Photometry;

namespace UnifiedLuminaireDataTools.Impl;

/// <summary>
/// ULD and SLD files are UTF-8 text: a marker line ("ULD 1", or "SLD " and the bundle version), then
/// sections. A section starts with "[Kind]" or "[Kind index]" and holds one "Property=value" line per
/// public read/write property of one object. Objects nest in file order: a data item belongs to the
/// product above it, a light-emitting object to the data item above it, and so on:
/// <code>
/// [Product] [ProductText 0] [MountingParams Floor]
///   [DataItem] [DataItemText 0] [RotateParams]
///     [Leo] or [EmergencyLeo], then [PhotometricObject] and [LampData] [LampText 0]
/// </code>
/// Numbers are invariant and round-trip; arrays and vectors separate numbers by spaces; strings escape
/// backslash, CR and LF; a 3D model is its M3D text escaped alike. Derived photometry is not stored
/// but calculated again on loading.
/// </summary>
internal static class UldTextFormat
{
    internal const string UldMarker = "ULD 1";

    /// <summary>
    /// Returns null when the file is missing; File.ReadLines reads lazily, so only the first line
    /// is taken from disk.
    /// </summary>
    internal static string? FirstLine(string file) => File.Exists(file) ? File.ReadLines(file).FirstOrDefault() : null;

    internal static string? FirstLine(byte[] data)
    {
        // The reader takes the encoding from a byte-order mark and otherwise reads UTF-8; empty
        // data gives null.
        using var reader = new StreamReader(new MemoryStream(data));
        return reader.ReadLine();
    }

    /// <summary>The file text: the marker line, then what <paramref name="write"/> writes.</summary>
    internal static string ToText(string marker, Action<TextWriter> write)
    {
        // LF line ends and the invariant culture make the text the same on every platform.
        var writer = new StringWriter(CultureInfo.InvariantCulture) { NewLine = "\n" };
        writer.WriteLine(marker);
        write(writer);
        return writer.ToString();
    }

    /// <summary>
    /// Sections go out in the order the Reader needs, each child after its parent, so it attaches
    /// to the right one. skip leaves one named property out of the product's own section only.
    /// </summary>
    internal static void WriteProduct(TextWriter writer, IUldProduct product, string? skip = null)
    {
        Section(writer, "Product", product, skip);
        Items(writer, "ProductText", product.Texts);
        foreach (var (type, parameters) in product.DefaultMountingParams)
        {
            // The dictionary key goes into the header, where Open reads it back with
            // Enum.Parse<UldMountingTypes>.
            Section(writer, $"MountingParams {type}", parameters);
        }

        foreach (var item in product.DataItems)
        {
            Section(writer, "DataItem", item);
            Items(writer, "DataItemText", item.Texts);
            Section(writer, "RotateParams", item.RotateParams);
            foreach (var leo in item.LightEmittingObjs)
            {
                WriteLeo(writer, "Leo", leo);
            }

            foreach (var leo in item.EmergencyLightEmittingObjs)
            {
                WriteLeo(writer, "EmergencyLeo", leo);
            }
        }
    }

    private static void WriteLeo(TextWriter writer, string kind, IUldLightEmittingObject leo)
    {
        Section(writer, kind, leo);
        if (leo.PhotometricObject is { } photometricObject)
        {
            Section(writer, "PhotometricObject", photometricObject);
        }

        foreach (var lamp in leo.LampDatas)
        {
            Section(writer, "LampData", lamp);
            Items(writer, "LampText", lamp.Texts);
        }
    }

    /// <summary>
    /// The index in each header is the item's position, which the Reader's Item uses to put it back
    /// in the same place.
    /// </summary>
    private static void Items<T>(TextWriter writer, string kind, IList<T> items)
    {
        for (var i = 0; i < items.Count; i++)
        {
            Section(writer, $"{kind} {i}", items[i]!);
        }
    }

    internal static void Section(TextWriter writer, string header, object value, string? skip = null)
    {
        writer.WriteLine($"[{header}]");
        // Dictionaries, such as the SLD attributes, are written as escaped key=value pairs instead
        // of by reflection.
        if (value is IDictionary<string, string> attributes)
        {
            foreach (var (key, text) in attributes)
            {
                writer.WriteLine($"{Escape(key)}={Escape(text)}");
            }

            return;
        }

        // Properties come out in the order reflection returns them; the Reader matches them by
        // name, so that order does not matter when reading.
        foreach (var property in value.GetType().GetProperties().Where(x => IsStored(x) && x.Name != skip))
        {
            writer.WriteLine($"{property.Name}={Format(property.GetValue(value))}");
        }
    }

    /// <summary>
    /// GetSetMethod returns only a public setter, so read-only and privately set properties are
    /// skipped; the null check covers Set, where GetProperty may find nothing.
    /// </summary>
    private static bool IsStored(PropertyInfo? property) => property?.GetSetMethod() != null
        && property.PropertyType is var type
        && (type == typeof(string) || type.IsPrimitive || type.IsEnum || type == typeof(double[])
            || type == typeof(Vector3D) || type == typeof(IM3dDescr));

    /// <summary>
    /// Null is written as empty text, which a string property reads back as an empty string and an
    /// IM3dDescr as null. Only an M3dDescr writes its model; any other IM3dDescr is written empty.
    /// A bool is not IFormattable, so true is written as "True", which Convert.ChangeType reads
    /// back.
    /// </summary>
    private static string Format(object? value) => value switch
    {
        null => string.Empty,
        string text => Escape(text),
        double[] numbers => string.Join(' ', PrimitiveConverterExtensions.ToString(numbers)),
        IM3dDescr model => model is M3dDescr m3d ? Escape(Encoding.UTF8.GetString(m3d.Data)) : string.Empty,
        IFormattable formattable => formattable.ToString(null, CultureInfo.InvariantCulture),
        _ => value.ToString() ?? string.Empty
    };

    private static object? Parse(Type type, string text)
    {
        if (type == typeof(string))
        {
            return Unescape(text);
        }

        if (type == typeof(double[]))
        {
            // RemoveEmptyEntries turns empty text into an empty array and lets doubled spaces
            // through.
            return text.Split(' ', StringSplitOptions.RemoveEmptyEntries)
                .Select(x => double.Parse(x, CultureInfo.InvariantCulture)).ToArray();
        }

        if (type == typeof(IM3dDescr))
        {
            if (text.Length == 0)
            {
                return null;
            }

            var model = new M3dDescr();
            model.LoadFile(Encoding.UTF8.GetBytes(Unescape(text)));
            return model;
        }

        // Enums are written as names by the IFormattable branch of Format and read back by
        // Enum.Parse; other primitives, such as int, use Convert.ChangeType with the invariant
        // culture.
        return type == typeof(Vector3D) ? Vector3D.Parse(text)
            : type.IsEnum ? Enum.Parse(type, text)
            : Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Backslashes are doubled first; doing it after the others would also double the backslashes
    /// just added for CR and LF. Escaped text holds no raw line break, so each value stays on one
    /// line.
    /// </summary>
    private static string Escape(string text) => text.Replace("\\", @"\\").Replace("\n", @"\n").Replace("\r", @"\r");

    /// <summary>
    /// Escape only produces \\, \n and \r, and Regex.Unescape turns each of them back.
    /// </summary>
    private static string Unescape(string text) => Regex.Unescape(text);

    /// <summary>
    /// Reads sections into product trees. <paramref name="openProduct"/> gives the product of each
    /// [Product] section; <paramref name="openOther"/> gives the object of any section that is no
    /// part of a product, or null for an unknown one.
    /// </summary>
    internal sealed class Reader(Func<UldProduct> openProduct, Func<string, object?>? openOther = null)
    {
        /// <summary>
        /// Each field holds the last object opened at its level, and later child sections attach to
        /// it; the photometric objects are kept for the calculation that runs after reading.
        /// </summary>
        private readonly List<UldPhotometricObject> _photometricObjects = [];
        private UldProduct? _product;
        private UldDataItem? _dataItem;
        private UldLightEmittingObject? _leo;
        private UldLampData? _lamp;

        internal void Read(string[] lines)
        {
            object? current = null;
            // The first line is the marker, which the caller checks; blank lines are ignored.
            foreach (var line in lines.Skip(1).Where(x => x.Length > 0))
            {
                if (line[0] == '[' && line[^1] == ']')
                {
                    // Splits at the first space only: "[MountingParams Floor]" gives kind
                    // "MountingParams" and argument "Floor", while "[Product]" gives no argument.
                    var header = line[1..^1].Split(' ', 2);
                    current = Open(header[0], header.Length > 1 ? header[1] : string.Empty);
                    continue;
                }

                var separator = line.IndexOf('=');
                // A property line before any section has no object to set, so it fails.
                if (separator < 0 || current is null)
                {
                    throw new InvalidDataException($"Expected a section or Property=value: {line}");
                }

                // Only the first '=' separates key from value, so a value may itself contain '='.
                Set(current, line[..separator], line[(separator + 1)..]);
            }

            // Luminances depend on the light-emitting object's size, which is read by now.
            foreach (var photometricObject in _photometricObjects)
            {
                photometricObject.CalculateIntensitiesDependentParameters();
            }
        }

        /// <summary>
        /// Returns the object that the section's lines will set; the field assignments make it the
        /// parent for later sections. For LampData, Need(_leo) is evaluated before the constructor
        /// argument and throws when no Leo is open, so _leo! is not null there. An unknown kind
        /// goes to openOther, as SldProduct does for "Attributes" and "Operation"; with no
        /// openOther, or a null result, the section fails.
        /// </summary>
        private object Open(string kind, string argument) => kind switch
        {
            "Product" => _product = openProduct(),
            "ProductText" => Item(Need(_product).Texts, argument),
            "MountingParams" => Need(_product).DefaultMountingParams[Enum.Parse<UldMountingTypes>(argument)],
            "DataItem" => _dataItem = new UldDataItem(Need(_product)),
            "DataItemText" => Item(Need(_dataItem).Texts, argument),
            "RotateParams" => Need(_dataItem).RotateParams,
            "Leo" or "EmergencyLeo" => _leo = new UldLightEmittingObject(kind == "EmergencyLeo", Need(_dataItem)),
            "PhotometricObject" => Need(_leo).PhotometricObject = Add(_photometricObjects, new UldPhotometricObject()),
            "LampData" => _lamp = Add(Need(_leo).LampDatas, new UldLampData(_leo!)),
            "LampText" => Item(Need(_lamp).Texts, argument),
            _ => openOther?.Invoke(kind) ?? throw new InvalidDataException($"Unknown section [{kind}]")
        };

        /// <summary>
        /// Fails for a section whose parent has not been opened yet, such as [DataItemText 0]
        /// before any [DataItem].
        /// </summary>
        private static T Need<T>(T? parent) where T : class =>
            parent ?? throw new InvalidDataException("A section comes before the one it belongs to");

        /// <summary>
        /// Returns the item as its own type, so Open can add it to the collection and keep it in a
        /// field in one step.
        /// </summary>
        private static T Add<T, TItem>(ICollection<TItem> items, T item) where T : TItem
        {
            items.Add(item);
            return item;
        }

        /// <summary>
        /// Pads the list with new items up to the index, so "2" on an empty list adds three items
        /// and returns the last. A repeated index returns the same item, and its later lines
        /// overwrite the earlier values.
        /// </summary>
        private static T Item<T>(IList<T> items, string index) where T : new()
        {
            var i = int.Parse(index, CultureInfo.InvariantCulture);
            while (items.Count <= i)
            {
                items.Add(new T());
            }

            return items[i];
        }

        private static void Set(object target, string key, string value)
        {
            // The key is unescaped as well, and a repeated key keeps the last value.
            if (target is IDictionary<string, string> attributes)
            {
                attributes[Unescape(key)] = Unescape(value);
                return;
            }

            // GetProperty matches the name case-sensitively; a name that is missing or not stored
            // makes reading fail instead of being skipped.
            var property = target.GetType().GetProperty(key);
            if (!IsStored(property))
            {
                throw new InvalidDataException($"{target.GetType().Name} stores no {key}");
            }

            property!.SetValue(target, Parse(property.PropertyType, value));
        }
    }
}
