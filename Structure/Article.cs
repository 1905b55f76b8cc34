namespace Structure;

/// <summary>A catalogue article (luminaire) with its texts, nodes and data items.</summary>
public class Article : Node
{
    public Dictionary<int, string> Numbers { get; init; } = [];

    public Dictionary<int, string> Descriptions { get; init; } = [];

    public string GetNumber(int langId) => Numbers.GetValueOrDefault(langId) ?? string.Empty;

    public string GetDescription(int langId) => Descriptions.GetValueOrDefault(langId) ?? string.Empty;

    /// <summary>Impact protection, e.g. "IK08".</summary>
    public string IkRating { get; init; } = string.Empty;

    public File? Picture { get; init; }

    /// <summary>The article's groups: subtype 8 is group level 1, 9 level 2.</summary>
    public List<Node> Groups { get; init; } = [];

    /// <summary>Design categories; subtype 25 holds the IP rating digits as its name.</summary>
    public List<Node> DesignCategories { get; init; } = [];

    public Mounting? MountingNode { get; init; }

    public MountingOptionals? MountingOptionalsNode { get; init; }

    /// <summary>The luminaire's parts; read through <see cref="ULDEngine.GetDataItems"/>.</summary>
    public List<DataItem> DataItems { get; init; } = [];
}

/// <summary>How an article is mounted, in the catalogue's and in the host program's numbering.</summary>
public class Mounting
{
    public int MountingType { get; init; }

    public bool LandenoDefined { get; init; }

    /// <summary>The host program's mounting type (4 and 64 are wall mountings).</summary>
    public int RalnerenMountingType { get; init; }
}

/// <summary>The mountings an article may optionally have, the first one preferred.</summary>
public class MountingOptionals
{
    public List<Mounting> Mountings { get; init; } = [];
}

/// <summary>A size or position in metres (X, Y, Z).</summary>
public record struct Vector3D(double X, double Y, double Z)
{
    public static Vector3D operator *(Vector3D v, double factor) => new(v.X * factor, v.Y * factor, v.Z * factor);
}
