namespace Structure;

/// <summary>Reads the luminaire data (ULD) of an article: data items, LEO sizes, lamp data.</summary>
public static class ULDEngine
{
    public static List<DataItem> GetDataItems(Article article) => article.DataItems;

    /// <summary>
    /// The surface size of the first LEO that has one (any size above 0), zero when none has.
    /// </summary>
    public static Vector3D GetFirstDataItemWithLeoDimensionsInMeter(this Article article)
    {
        var surface = GetDataItems(article).SelectMany(d => d.LEOList).Select(l => l.LightEmittingSurface)
            .FirstOrDefault(s => s.SizeX > 0 || s.SizeY > 0 || s.SizeZ > 0);
        return surface == null ? default : new Vector3D(surface.SizeX, surface.SizeY, surface.SizeZ);
    }

    /// <summary>All lamp data of the article's LEOs, main before optional, each once.</summary>
    public static List<LampData> GetLampData(this Article article) =>
        GetDataItems(article).SelectMany(d => d.LEOList)
            .SelectMany(l => (l.LampData == null ? l.LampDataOptionals : l.LampDataOptionals.Prepend(l.LampData)))
            .Distinct().ToList();
}
