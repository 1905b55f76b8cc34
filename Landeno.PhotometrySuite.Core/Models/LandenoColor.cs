namespace Landeno.PhotometrySuite.Core.Models;

/// <summary>
/// An sRGB colour with alpha. The charts hand these to the renderers, which read the four channels.
/// default(LandenoColor) is transparent black.
/// </summary>
public readonly struct LandenoColor
{
    public LandenoColor(byte r, byte g, byte b, byte a = 255)
    {
        R = r;
        G = g;
        B = b;
        A = a;
    }

    public byte R { get; }

    public byte G { get; }

    public byte B { get; }

    public byte A { get; }

    /// <summary>The same colour with another opacity (0 transparent … 255 opaque).</summary>
    public LandenoColor WithAlpha(byte alpha) => new(R, G, B, alpha);

    /// <summary>Hex form #AARRGGBB, as the settings' ToString methods print it.</summary>
    public override string ToString() => $"#{A:X2}{R:X2}{G:X2}{B:X2}";
}
