using System.Globalization;
using System.Text;
using M3DToolBox.Abstract;
using M3DToolBox.Abstract.DataItem;
using M3DToolBox.Abstract.Enums;
using M3DToolBox.Abstract.LEO;
using M3DToolBox.Impl.MathTypes;

namespace M3DToolBox.Impl;

/// <summary>
/// Reads an M3D description: UTF-8 text, first line "M3D 1", then "Key=value" lines. Vectors are three
/// invariant numbers separated by spaces.
/// <code>
/// M3D 1
/// Name=Spot
/// Rotatable=True                      (RotateParams; AxisParams= gives min max step for X, Y, Z)
/// Position=0 0 0.1                    (Transformation; also Rotation=)
/// Size=0.2 0.2 0.15                   (DataItem: the case size)
/// Leo=LED1;Rectangle;True;0.1 0.1 0;0 0 -0.075;0 0 0
/// </code>
/// A Leo line is name; Shape2D; UseRotationInM3D; size; position; rotation, and adds a light-emitting
/// object to the data item. Parts whose keys are absent stay null. Anything else throws.
/// </summary>
public class M3dDescr : IM3dDescr
{
    internal const string Marker = "M3D 1";

    private M3dDataItem? _dataItem;

    public string Name { get; private set; } = string.Empty;

    public M3dRotateParams? RotateParams { get; private set; }

    public M3dTransformation? Transformation { get; private set; }

    public IDataItem? DataItem => _dataItem;

    /// <summary>The description as loaded, so that a product holding it can store it again.</summary>
    public byte[] Data { get; private set; } = [];

    public void LoadFile(byte[] data) => Load(ReadLines(data));

    internal static List<string> ReadLines(byte[] data)
    {
        using var reader = new StreamReader(new MemoryStream(data));
        var lines = new List<string>();
        while (reader.ReadLine() is { } line)
        {
            if (line.Trim() is { Length: > 0 } trimmed)
            {
                lines.Add(trimmed);
            }
        }

        return lines;
    }

    internal void Load(List<string> lines)
    {
        if (lines.Count == 0 || lines[0] != Marker)
        {
            throw new InvalidDataException($"An M3D description starts with '{Marker}'");
        }

        Name = string.Empty;
        RotateParams = null;
        Transformation = null;
        _dataItem = null;
        foreach (var line in lines.Skip(1))
        {
            var separator = line.IndexOf('=');
            if (separator < 0)
            {
                throw new InvalidDataException($"Line without '=': {line}");
            }

            var value = line[(separator + 1)..];
            switch (line[..separator])
            {
                case "Name": Name = value; break;
                case "Rotatable": (RotateParams ??= new()).IsRotatable = bool.Parse(value); break;
                case "AxisParams": (RotateParams ??= new()).AxisParams = Numbers(value, 9); break;
                case "Position": (Transformation ??= new()).Position = Vector3D.Parse(value); break;
                case "Rotation": (Transformation ??= new()).Rotation = Vector3D.Parse(value); break;
                case "Size": (_dataItem ??= new()).Size = Vector3D.Parse(value); break;
                case "Leo": (_dataItem ??= new()).Leos.Add(ParseLeo(value)); break;
                default: throw new InvalidDataException($"Unknown key: {line}");
            }
        }

        Data = Encoding.UTF8.GetBytes(string.Join('\n', lines));
    }

    private static double[] Numbers(string text, int count)
    {
        var numbers = text.Split(' ', StringSplitOptions.RemoveEmptyEntries)
            .Select(x => double.Parse(x, NumberStyles.Float, CultureInfo.InvariantCulture)).ToArray();
        return numbers.Length == count ? numbers : throw new InvalidDataException($"Expected {count} numbers: {text}");
    }

    private static M3dLeo ParseLeo(string text)
    {
        var fields = text.Split(';');
        if (fields.Length != 6)
        {
            throw new InvalidDataException($"A Leo has six fields: {text}");
        }

        var transformation = new M3dTransformation
        {
            Size = Vector3D.Parse(fields[3]),
            Position = Vector3D.Parse(fields[4]),
            Rotation = Vector3D.Parse(fields[5])
        };
        return new M3dLeo(fields[0], Enum.Parse<Shape2D>(fields[1]), bool.Parse(fields[2]), transformation);
    }

    private sealed class M3dDataItem : IDataItem
    {
        public Vector3D Size { get; set; } = new(0, 0, 0);

        public IList<ILightEmittingObject> Leos { get; } = new List<ILightEmittingObject>();
    }

    private sealed record M3dLeo(string Name, Shape2D Shape2D, bool UseRotationInM3D, M3dTransformation Transformation)
        : ILightEmittingObject;
}

/// <summary>
/// Reads an M4D description: first line "M4D 1", then one M3D description per data item, each
/// starting at its own "M3D 1" line.
/// </summary>
public class M4dDescr : IM4dDescr
{
    private const string Marker = "M4D 1";

    private readonly List<IM3dDescr> _dataItems = [];

    public IEnumerable<IM3dDescr> DataItems => _dataItems;

    public void LoadFile(byte[] data)
    {
        var lines = M3dDescr.ReadLines(data);
        if (lines.Count == 0 || lines[0] != Marker)
        {
            throw new InvalidDataException($"An M4D description starts with '{Marker}'");
        }

        _dataItems.Clear();
        for (var start = 1; start < lines.Count;)
        {
            var end = lines.FindIndex(start + 1, x => x == M3dDescr.Marker);
            end = end < 0 ? lines.Count : end;
            var descr = new M3dDescr();
            descr.Load(lines.GetRange(start, end - start));
            _dataItems.Add(descr);
            start = end;
        }
    }
}
