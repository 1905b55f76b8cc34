using DcfCommunication;
using DcfCommunication.Abstracts;
using Landeno.Communication.Net.FlagTypes;
using LuminaireDataTools.Abstracts;
using UnifiedLuminaireDataTools.Abstract;
using System.Linq;
using System.Threading;

namespace LuminaireDataTools.Impl;

/// <summary>
/// Decides from DCF replies whether a ULD product may be saved or offered. Products that were not
/// created through DCF pass without any request.
/// </summary>
public sealed class ProductValidator : IProductValidator
{
    private static readonly SemaphoreSlim DefaultInstanceLock = new(1, 1);

    private readonly IDcfFramework _framework;
    private readonly IPluginHelper _pluginHelper;
    private readonly IRalnerenProfile _ralnerenProfile;
    private readonly bool _shouldDispose;
    private bool _disposed;
    private static IProductValidator? _defaultInstance;

    /// <summary>
    /// Returns a shared singleton instance backed by the reusable DCF framework singleton.
    /// </summary>
    public static IProductValidator DefaultInstance
    {
        get
        {
            // Avoid acquiring the async lock on every call when the shared instance is already available
            if (_defaultInstance != null)
            {
                return _defaultInstance;
            }

            try
            {
                DefaultInstanceLock.Wait();
                // Check again if instance was created by another thread while we were waiting for the lock
                if (_defaultInstance != null)
                {
                    return _defaultInstance;
                }
                // The singleton shares the framework, plugin helper and profile singletons.
                // _shouldDispose stays false, so it never disposes the shared framework.
                return _defaultInstance ??= new ProductValidator(DcfFramework.DefaultInstance, PluginHelper.DefaultInstance, RalnerenProfile.DefaultInstance);
            }
            finally
            {
                DefaultInstanceLock.Release();
            }
        }
    }

    /// <summary>
    /// Creates a new DCF framework instance.
    /// </summary>
    public ProductValidator()
        : this(new DcfFramework(), new PluginHelper(), new RalnerenProfile())
    {
        // Marks the framework created by the chained constructor as owned, so DisposeFramework
        // releases it. The helper and profile passed alongside it are not disposed here.
        _shouldDispose = true;
    }

    /// <summary>
    /// Creates a new ProductValidator instance with the provided DCF instances.
    /// </summary>
    /// <param name="framework">The DCF framework used for manufacturer flag requests.</param>
    public ProductValidator(IDcfFramework framework, IPluginHelper pluginHelper, IRalnerenProfile ralnerenProfile)
    {
        _framework = framework;
        _pluginHelper = pluginHelper;
        _ralnerenProfile = ralnerenProfile;
        _shouldDispose = false;
    }

    public bool IsProductValidToSaveFile(IUldProduct uldProduct)
    {
        //if it's not a DCF flagged product, we accept it as it's. User has probably imported it from files.
        if (uldProduct.CreatorFlag is UldCreatorFlag.LUDI or UldCreatorFlag.Revit or UldCreatorFlag.ACAD or UldCreatorFlag.Unspecified)
        {
            return true;
        }

        // Aliases are mapped before any request, so both the requests and the reply comparisons
        // use the mapped name.
        string fixedManufacturer = _pluginHelper.GetCorrectManufacturerName(uldProduct.Manufacturer);
        // && short-circuits: the feature request is sent only when the manufacturer is valid, so
        // an invalid manufacturer costs a single round-trip.
        if (IsManufacturerValid(fixedManufacturer) && DoesManufacturerHaveFlag(fixedManufacturer, FlagTypes.SaveLuminaire))
        {
            return true;
        }

        // Without a valid manufacturer carrying SaveLuminaire, saving is still allowed when the
        // profile enables ULD export.
        return _ralnerenProfile.IsUldExportEnabled();
    }

    public bool IsProductValid(IUldProduct uldProduct)
    {
        if (uldProduct.CreatorFlag is UldCreatorFlag.LUDI or UldCreatorFlag.Revit or UldCreatorFlag.ACAD or UldCreatorFlag.Unspecified)
        {
            return true;
        }

        string fixedManufacturer = _pluginHelper.GetCorrectManufacturerName(uldProduct.Manufacturer);
        // Unlike saving, offering has no profile fallback; it needs a valid manufacturer that
        // carries OfferULD.
        return IsManufacturerValid(fixedManufacturer) && DoesManufacturerHaveFlag(fixedManufacturer, FlagTypes.OfferULD);
    }

    /// <summary>
    /// Checks if <paramref name="manufacturer"/> is valid using DCF.
    /// </summary>
    /// <param name="manufacturer">Name of the manufacturer.</param>
    /// <returns>True if valid; false otherwise.</returns>
    private bool IsManufacturerValid(string manufacturer)
    {
        IWrappedMessage message = _framework.CreateMessageForManufValidRequest(manufacturer);

        return _framework.SendMessageWithReply(message, (reply) =>
        {
            // A null reply, a missing or null ManufName part, or a part naming another
            // manufacturer all count as not valid.
            if (reply != null && reply.TryGetPart("ManufName", out IWrappedMessagePart part) && part != null)
            {
                // A missing "Valid" entry also counts as not valid.
                if (IsMessagePartForManufacturer(manufacturer, part) && part.TryGetBoolPart("Valid", out bool valid))
                {
                    return valid;
                }
            }

            return false;
        });
    }

    /// <summary>
    /// Checks if <paramref name="manufacturer"/> has specific <paramref name="requiredFlag"/> using DCF.
    /// </summary>
    /// <param name="manufacturer">Manufacturer to check. Must be valid.</param>
    /// <param name="requiredFlag">Flag that is required for the manufacturer.</param>
    /// <returns>True if has the flag; false otherwise.</returns>
    private bool DoesManufacturerHaveFlag(string manufacturer, string requiredFlag)
    {
        IWrappedMessage message = _framework.CreateMessageForManufFeatureRequest(manufacturer);

        return _framework.SendMessageWithReply(message, (reply) =>
        {
            if (reply == null)
            {
                return false;
            }

            // Find the setting containing the manufacturer name
            return reply.GetParts("ManufName")
                .Where((p) => IsMessagePartForManufacturer(manufacturer, p))
                .Any((manufPart) =>
                {
                    // Flags compare ordinally, so case must match exactly.
                    return manufPart.GetStrings("Flag").Exists((flag) => string.Equals(flag, requiredFlag, StringComparison.Ordinal));
                });
        });
    }

    /// <summary>
    /// Checks if a DCF message part contains the indicated manufacturer.
    /// </summary>
    private bool IsMessagePartForManufacturer(string manufacturer, IWrappedMessagePart messagePart)
    {
        bool hasString = messagePart.TryGetString(out var msgManuf);
        // The comparison is ordinal, so the reply must carry the exact mapped name, including
        // case. A part without a string never matches.
        return hasString && string.Equals(msgManuf, manufacturer, StringComparison.Ordinal);
    }

    /// <summary>
    /// Releases the DCF framework at most once.
    /// </summary>
    /// <remarks>
    /// The shared singleton keeps its DCF framework alive. Only an instance created through the
    /// public parameterless constructor disposes the framework during cleanup.
    /// </remarks>
    private void DisposeFramework()
    {
        if (_disposed)
        {
            return;
        }

        // The flag is set before the framework is disposed, so repeated Dispose calls or the
        // finalizer do nothing further.
        _disposed = true;

        if (_shouldDispose)
        {
            _framework.Dispose();
        }
    }

    public void Dispose()
    {
        DisposeFramework();
        // After an explicit Dispose the finalizer has nothing left to release, so it is skipped.
        GC.SuppressFinalize(this);
    }

    /// <summary>
    /// Releases an owned framework during garbage collection if Dispose was not called.
    /// </summary>
    ~ProductValidator()
    {
        DisposeFramework();
    }
}
