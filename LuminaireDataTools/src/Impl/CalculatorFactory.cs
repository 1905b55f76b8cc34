/*
 * Builds LEO and photometry calculators around a given object. Each new calculator is paired with
 * the shared legacy calculator instance, and photometry calculators also get the photometry-suite
 * factory this factory holds. A lazily created process-wide instance serves callers that have no
 * factory of their own.
 */
using System.Threading;
using LuminaireDataTools.Abstracts;
using UnifiedLuminaireDataTools.Abstract.LightEmittingObj;
using UnifiedLuminaireDataTools.Abstract.Photometry;

namespace LuminaireDataTools.Impl;

public class CalculatorFactory : ICalculatorFactory
{
    private static ICalculatorFactory? _defaultInstance;
    private readonly PhotometrySuiteFactory _photometrySuiteFactory;
    private static readonly SemaphoreSlim DefaultInstanceLock = new(1, 1);

    public static ICalculatorFactory DefaultInstance
    {
        get
        {
            // Fast path without the lock; the check is repeated under the lock so that two first
            // callers build only one instance.
            if (_defaultInstance != null)
            {
                return _defaultInstance;
            }

            try
            {
                DefaultInstanceLock.Wait();

                if (_defaultInstance != null)
                {
                    return _defaultInstance;
                }

                return _defaultInstance ??= new CalculatorFactory();
            }
            finally
            {
                DefaultInstanceLock.Release();
            }
        }
    }

    public CalculatorFactory()
        : this(new PhotometrySuiteFactory())
    {
    }

    /// <summary>
    /// The given factory is reused by every photometry calculator this instance creates.
    /// </summary>
    public CalculatorFactory(PhotometrySuiteFactory photometrySuiteFactory)
    {
        _photometrySuiteFactory = photometrySuiteFactory;
    }

    public ILeoCalculator CreateLeoCalculator(IUldLightEmittingObject leo)
    {
        return new LeoCalculator(leo, LeoCalculatorLegacy.DefaultInstance);
    }

    public IPhotometryCalculator CreatePhotometryCalculator(IUldPhotometricObject photometricObject)
    {
        return new PhotometryCalculator(photometricObject, PhotometryCalculatorLegacy.DefaultInstance, _photometrySuiteFactory);
    }
}
