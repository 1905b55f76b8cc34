using UnifiedLuminaireDataTools.Abstract;
using UnifiedLuminaireDataTools.Abstract.Sld;

namespace UnifiedLuminaireDataTools.Impl.Sld;

/// <summary>
/// An SLD bundle. Its file starts with "SLD " and the version, then an [Attributes] section of
/// "key=value" lines, one [Operation] section per operation, and the products as in a ULD file.
/// </summary>
public class SldProduct : ISldProduct
{
    private const string Marker = "SLD ";

    public IList<IUldProduct> Products { get; } = new List<IUldProduct>();

    public IList<ISldOperation> Operations { get; } = new List<ISldOperation>();

    public IDictionary<string, string> Attributes { get; } = new Dictionary<string, string>();

    public Version Version { get; private set; } = new(1, 0);

    public bool IsFileReadable(string file) => ReadVersion(UldTextFormat.FirstLine(file)) is not null;

    public bool IsFileReadable(byte[] data) => ReadVersion(UldTextFormat.FirstLine(data)) is not null;

    private static Version? ReadVersion(string? line) =>
        line is not null && line.StartsWith(Marker, StringComparison.Ordinal) && Version.TryParse(line[Marker.Length..], out var version)
            ? version
            : null;

    /// <summary>Replaces the products, operations and attributes with the file's.</summary>
    public void LoadFile(string file)
    {
        var lines = File.ReadAllLines(file);
        Version = ReadVersion(lines.FirstOrDefault()) ?? throw new InvalidDataException($"{file} is no SLD file");
        Products.Clear();
        Operations.Clear();
        Attributes.Clear();
        new UldTextFormat.Reader(
            () =>
            {
                var product = new UldProduct();
                Products.Add(product);
                return product;
            },
            kind => kind switch
            {
                "Attributes" => Attributes,
                "Operation" => new SldOperation(this),
                _ => null
            }).Read(lines);
    }

    public void SaveFile(string file) => File.WriteAllText(file, UldTextFormat.ToText(Marker + Version, writer =>
    {
        UldTextFormat.Section(writer, "Attributes", Attributes);
        foreach (var operation in Operations)
        {
            UldTextFormat.Section(writer, "Operation", operation);
        }

        foreach (var product in Products)
        {
            UldTextFormat.WriteProduct(writer, product);
        }
    }));
}

public class SldOperation : ISldOperation
{
    /// <summary>Joins the parent's operations: callers create an operation without adding it.</summary>
    public SldOperation(ISldProduct parent)
    {
        Parent = parent;
        parent.Operations.Add(this);
    }

    public int ArticleId { get; set; }

    public SldOperationType OperationType { get; set; }

    public ISldProduct? Parent { get; }

    public SldOperationStatus OperationStatus { get; set; }
}
