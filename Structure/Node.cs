namespace Structure;

/// <summary>
/// A node of the catalogue tree. The subtype tells what the node is within its kind, e.g. a group
/// of level 1 (8) or 2 (9), a design category for IP (25), an LDC file (3).
/// </summary>
public class Node
{
    public int ID { get; init; }

    public int NodeSubType { get; init; }

    /// <summary>Names by language id (an LCID; 0 is the default language).</summary>
    public Dictionary<int, string> Names { get; init; } = [];

    /// <summary>The name in that language, empty when it has none (callers fall back to 0).</summary>
    public string GetName(int langId) => Names.GetValueOrDefault(langId) ?? string.Empty;
}

/// <summary>A file node: LDC, picture, model; its bytes when read with content.</summary>
public class File : Node
{
    public byte[] BinaryContent { get; init; } = [];
}
