/*
 * Abstract base for table settings that holds the cell, header, footer and remainder sizes as
 * integers.
 */
namespace Landeno.PhotometrySuite.Charts.Abstractions.Settings;

public abstract class DataTableSettings : Settings
{
    protected DataTableSettings()
    {
    }

    /// <summary>
    /// Only the cell, header and footer sizes are copied; RemainderWidth and RemainderHeight start
    /// at 0 in the copy.
    /// </summary>
    protected DataTableSettings(DataTableSettings settings) : base(settings)
    {
        CellWidth = settings.CellWidth;
        CellHeight = settings.CellHeight;
        HeaderHeight = settings.HeaderHeight;
        FooterHeight = settings.FooterHeight;
    }

    public int CellWidth { get; set; }
    public int CellHeight { get; set; }
    public int HeaderHeight { get; set; }
    public int FooterHeight { get; set; }
    public int RemainderWidth { get; set; }
    public int RemainderHeight { get; set; }
}
