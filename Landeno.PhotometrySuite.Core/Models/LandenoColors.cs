/*
 * Static readonly fields, so each colour is created once, on first use of the class, and the same
 * LandenoColor instance is handed to every caller.
 */
namespace Landeno.PhotometrySuite.Core.Models;

/// <summary>
/// Named colours with the usual web (CSS) values.
/// </summary>
public static class LandenoColors
{
    /// <summary>
    /// The only entry given a fourth argument, 0; the others pass three components.
    /// </summary>
    public static readonly LandenoColor Transparent = new(255, 255, 255, 0);
    public static readonly LandenoColor Black = new(0, 0, 0);
    public static readonly LandenoColor White = new(255, 255, 255);
    public static readonly LandenoColor DarkGray = new(169, 169, 169);
    public static readonly LandenoColor LightGray = new(211, 211, 211);
    public static readonly LandenoColor Red = new(255, 0, 0);
    /// <summary>
    /// CSS Green is 0,128,0; full-intensity green is the Lime entry.
    /// </summary>
    public static readonly LandenoColor Green = new(0, 128, 0);
    public static readonly LandenoColor Lime = new(0, 255, 0);
    public static readonly LandenoColor Blue = new(0, 0, 255);
    public static readonly LandenoColor RoyalBlue = new(65, 105, 225);
    public static readonly LandenoColor Cyan = new(0, 255, 255);
    public static readonly LandenoColor Yellow = new(255, 255, 0);
    public static readonly LandenoColor GreenYellow = new(173, 255, 47);
    public static readonly LandenoColor Lavender = new(230, 230, 250);
    public static readonly LandenoColor LightSteelBlue = new(176, 196, 222);
}
