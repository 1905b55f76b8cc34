namespace Structure;

/// <summary>
/// What lights a LEO: an equipment (control gear) with either a lamp or a module. Optional lamp
/// data sort by <see cref="SortNo"/>, the first being the default choice.
/// </summary>
public class LampData : IComparable<LampData>
{
    public int SortNo { get; init; }

    public Equipment Equip { get; init; } = new();

    public Lamp? Lamp { get; init; }

    public Module? Module { get; init; }

    public int CompareTo(LampData? other) => other == null ? 1 : SortNo.CompareTo(other.SortNo);
}

/// <summary>Equipment (control gear): lamp count, total load in W, maybe its own photometry.</summary>
public class Equipment : Geometry
{
    public bool LampCanOverridePhotometry { get; init; }

    public File? PhotometryFile { get; init; }

    public int NoLamps { get; init; }

    public double TotalLoad { get; init; }
}

public class Lamp : Node
{
    public LampProperties LampData { get; init; } = new();

    public File? PhotometryFile { get; init; }

    public int LampTypeID { get; init; }
}

/// <summary>A lamp's light values: flux in lm, power in W.</summary>
public class LampProperties
{
    public double Flux { get; init; }

    /// <summary>Colour temperature as written, e.g. "3000K".</summary>
    public string ColorTemperature { get; init; } = string.Empty;

    public double Power { get; init; }

    /// <summary>Colour rendering, e.g. "80" or "1B".</summary>
    public string ColorIndex { get; init; } = string.Empty;

    /// <summary>ILCOS lamp designation.</summary>
    public string ILCOS { get; init; } = string.Empty;
}

/// <summary>An LED module: geometries directly (subtype 32) or channels (subtype 33).</summary>
public class Module : Node
{
    public List<Geometry> Geometries { get; init; } = [];

    public List<Channel>? Channels { get; init; }

    public double TotalLoad { get; init; }

    public List<ModuleInfo> Infos { get; init; } = [];
}

/// <summary>A typed value of a module (type 36 = 1: the module's name names its lamps).</summary>
public class ModuleInfo
{
    public int InformationTypeID { get; init; }

    public double NumericContent { get; init; }
}

/// <summary>A channel of a module: its lamp, equipment and geometries, ordered by SortNo.</summary>
public class Channel
{
    public int SortNo { get; init; }

    public Lamp Lamp { get; init; } = new();

    public Equipment Equipment { get; init; } = new();

    public List<Geometry> Geometries { get; init; } = [];
}
