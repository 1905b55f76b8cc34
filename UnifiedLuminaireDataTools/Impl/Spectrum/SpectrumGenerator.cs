namespace UnifiedLuminaireDataTools.Impl.Spectrum;

public static class SpectrumGenerator
{
    /// <summary>Second radiation constant c2 = hc/k, in metre kelvin.</summary>
    private const double SecondRadiationConstant = 1.4388e-2;

    /// <summary>
    /// Relative spectral power of a black body at the colour temperature (Planck's law), from 380 to
    /// 780 nm in 5 nm steps, scaled so that the largest value is 1.
    /// </summary>
    public static SpectralDistribution CreateBlackBodySpectrum(int colorTemperature)
    {
        var power = Enumerable.Range(0, 81).Select(i =>
        {
            var wavelength = (380 + 5 * i) * 1e-9;
            return 1 / (Math.Pow(wavelength, 5) * (Math.Exp(SecondRadiationConstant / (wavelength * colorTemperature)) - 1));
        }).ToArray();
        var max = power.Max();
        return new SpectralDistribution(power.Select(x => x / max).ToArray());
    }
}

/// <summary>Relative spectral power from 380 to 780 nm in 5 nm steps.</summary>
public sealed record SpectralDistribution(double[] Data);
