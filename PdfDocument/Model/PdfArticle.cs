namespace PdfDocument.Model;

/// <summary>The texts and pictures of one article datasheet, already in the sheet's language.</summary>
public class PdfArticle
{
    public string Name { get; set; } = string.Empty;

    public string Number { get; set; } = string.Empty;

    public string Description { get; set; } = string.Empty;

    public string MountigType { get; set; } = string.Empty;

    public string IP { get; set; } = string.Empty;

    public string IK { get; set; } = string.Empty;

    public string Dimensions { get; set; } = string.Empty;

    /// <summary>The article picture as Base64 (line breaks allowed).</summary>
    public string ArticlePicture { get; set; } = string.Empty;

    /// <summary>The polar light distribution diagram as SVG text; null draws no diagram.</summary>
    public string? Ldc { get; set; }

    public string Group1 { get; set; } = string.Empty;

    public string Group2 { get; set; } = string.Empty;

    /// <summary>Equipment lines; an entry without a name marks that there are more than shown.</summary>
    public List<PdfEquipment> Equipment { get; set; } = [];
}

public class PdfEquipment
{
    public string Name { get; set; } = string.Empty;

    /// <summary>Power, flux, colour temperature: on one line or one per line ("\r\n").</summary>
    public string TechnicalInfo { get; set; } = string.Empty;
}

/// <summary>The manufacturer shown in each datasheet's head.</summary>
public class PdfManufacturerInfo
{
    public string Name { get; set; } = string.Empty;

    /// <summary>Address lines, separated by line breaks.</summary>
    public string Address { get; set; } = string.Empty;

    public string Website { get; set; } = string.Empty;
}
