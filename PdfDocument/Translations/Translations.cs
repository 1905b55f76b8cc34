using System.Globalization;

namespace Landeno.PlugInComponents.Translations;

/// <summary>
/// The datasheet's texts in English (the default) and German. The properties follow the UI
/// culture like a resource class; <see cref="Get"/> takes the catalogue's language id (an LCID).
/// </summary>
public static class Translations
{
    private const int German = 0x07;

    private static readonly Dictionary<string, (string English, string German)> Texts = new()
    {
        [nameof(MillimeterUnit)] = ("mm", "mm"),
        [nameof(EmergencyLightingOnly)] = ("emergency lighting only", "nur Notbeleuchtung"),
        ["ArticleNumber"] = ("Article number", "Artikelnummer"),
        ["MountingType"] = ("Mounting", "Montageart"),
        ["IP"] = ("Protection rating", "Schutzart"),
        ["IK"] = ("Impact protection", "Stoßfestigkeit"),
        ["Dimensions"] = ("Dimensions", "Abmessungen"),
        ["Group1"] = ("Product family", "Produktfamilie"),
        ["Group2"] = ("Product group", "Produktgruppe"),
        ["Equipment"] = ("Equipment", "Bestückung"),
        ["LightDistribution"] = ("Light distribution", "Lichtverteilung"),
        ["MoreEquipment"] = ("More equipment in the catalogue", "Weitere Bestückungen im Katalog"),
    };

    public static string MillimeterUnit => Get(nameof(MillimeterUnit), CultureInfo.CurrentUICulture.LCID);

    public static string EmergencyLightingOnly => Get(nameof(EmergencyLightingOnly), CultureInfo.CurrentUICulture.LCID);

    /// <summary>The text in the language of an LCID; languages other than German get English.</summary>
    internal static string Get(string name, int langId) =>
        (langId & 0x3FF) == German ? Texts[name].German : Texts[name].English;
}
