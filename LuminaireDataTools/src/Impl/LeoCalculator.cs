/*
 * Answers luminance queries for one LEO at a C/gamma angle pair and a flux. The legacy methods
 * pass the stored LEO and the arguments to the injected legacy calculator. The radian entry point
 * converts both angles to degrees and goes through the degree method, which checks its arguments
 * first.
 */
using System;
using LuminaireDataTools.Abstracts;
using UnifiedLuminaireDataTools.Abstract.LightEmittingObj;
using UnifiedLuminaireDataTools.Extensions;

namespace LuminaireDataTools.Impl;

public class LeoCalculator : ILeoCalculator
{
    private readonly IUldLightEmittingObject _leo;
    private readonly ILeoCalculatorLegacy _calculatorLegacy;

    public LeoCalculator(IUldLightEmittingObject leo, ILeoCalculatorLegacy calculatorLegacy)
    {
        _leo = leo;
        _calculatorLegacy = calculatorLegacy;
    }

    /// <inheritdoc />
    public double CalculateLuminanceRadian(double cInRadian, double gInRadian, double flux)
    {
        // Conversion happens before validation, so the degree limits apply to radian input too.
        // For example, a G of π becomes 180 and passes, while 4 radians (about 229°) is rejected.
        var cInDegree = cInRadian.ToDegree();
        var gInDegree = gInRadian.ToDegree();

        return CalculateLuminanceDegree(cInDegree, gInDegree, flux);
    }

    /// <inheritdoc />
    public double CalculateLuminanceDegree(double cInDegree, double gInDegree, double flux)
    {
        // Checks run in this order, so only the first failing argument is reported. Flux must be
        // above zero, C within ±360 inclusive and G within 0 to 180 inclusive, and the LEO must
        // have a photometric object.
        if (flux <= 0)
        {
            throw new ArgumentOutOfRangeException(nameof(flux), flux, "flux must be positive");
        }

        if (cInDegree is < -360 or > 360)
        {
            throw new ArgumentOutOfRangeException(nameof(cInDegree), cInDegree, "cInDegree must between -360 and 360");
        }

        if (gInDegree is < 0 or > 180)
        {
            throw new ArgumentOutOfRangeException(nameof(gInDegree), gInDegree, "gInDegree must between 0 and 180");
        }

        if (_leo.PhotometricObject == null)
        {
            throw new ArgumentException("Calculate luminance is only available when PhotometricObject is not null");
        }
        
        throw new NotSupportedException("Calculating luminance is not yet implemented");
    }

    /// <inheritdoc />
    public double CalculateLuminanceRadianLegacy(double cInRadian, double gInRadian, double flux)
    {
        return _calculatorLegacy.CalculateLuminanceRadianLegacy(_leo, cInRadian, gInRadian, flux);
    }

    /// <inheritdoc />
    public double CalculateLuminanceDegreeLegacy(double cInDegree, double gInDegree, double flux)
    {
        return _calculatorLegacy.CalculateLuminanceDegreeLegacy(_leo, cInDegree, gInDegree, flux);
    }
}
