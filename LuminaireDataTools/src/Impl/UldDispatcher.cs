using System;
using System.IO;
using System.Threading;
using DcfCommunication;
using DcfCommunication.Abstracts;
using LuminaireDataTools.Abstracts;
using UnifiedLuminaireDataTools.Abstract;

namespace LuminaireDataTools.Impl;

/// <summary>
/// Hands a valid product to the running RalneRen through DCF. A project takes products that may be
/// offered, a database those that may be saved.
/// </summary>
public sealed class UldDispatcher : IUldDispatcher
{
    private static readonly SemaphoreSlim DefaultInstanceLock = new(1, 1);
    private static IUldDispatcher? _defaultInstance;

    private readonly IDcfFramework _framework;
    private readonly IProductValidator _productValidator;
    private readonly IPluginHelper _pluginHelper;

    public static IUldDispatcher DefaultInstance
    {
        get
        {
            // Checking without the lock keeps later reads cheap. The check under the lock makes
            // sure only one dispatcher is built.
            if (_defaultInstance != null)
            {
                return _defaultInstance;
            }

            try
            {
                DefaultInstanceLock.Wait();
                return _defaultInstance ??= new UldDispatcher(DcfFramework.DefaultInstance, ProductValidator.DefaultInstance, PluginHelper.DefaultInstance);
            }
            finally
            {
                DefaultInstanceLock.Release();
            }
        }
    }

    public UldDispatcher(IDcfFramework framework, IProductValidator productValidator, IPluginHelper pluginHelper)
    {
        _framework = framework;
        _productValidator = productValidator;
        _pluginHelper = pluginHelper;
    }

    public DispatchStatus SendToProject(IUldProduct product) => Send(product, "Project", _productValidator.IsProductValid);

    public DispatchStatus SendToDatabase(IUldProduct product) => Send(product, "Database", _productValidator.IsProductValidToSaveFile);

    public void Dispose()
    {
        // The dispatcher borrows the framework, validator and helper; their owners release them.
    }

    private DispatchStatus Send(IUldProduct? product, string destination, Func<IUldProduct, bool> isValid)
    {
        if (product is null)
        {
            return DispatchStatus.NoProduct;
        }

        if (!isValid(product))
        {
            return DispatchStatus.InvalidProduct;
        }

        if (!_pluginHelper.IsRalnerenRunning())
        {
            return DispatchStatus.RalnerenNotRunning;
        }

        // RalneRen reads the product from a ULD file, which it has done once it replies.
        var file = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".uld");
        try
        {
            product.SaveFile(file);
            var message = _framework.CreateMessageForUldProduct(destination, file);
            return _framework.SendMessageWithReply(message, reply => reply is not null) ? DispatchStatus.Sent : DispatchStatus.Failed;
        }
        finally
        {
            File.Delete(file);
        }
    }
}
