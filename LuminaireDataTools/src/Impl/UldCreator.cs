using System;
using System.IO;
using System.Threading;
using Landeno.PhotometrySuite.Core.Interfaces;
using LuminaireDataTools.Abstracts;
using LuminaireDataTools.Abstracts.Exceptions;
using LuminaireDataTools.Extensions;
using UnifiedLuminaireDataTools.Abstract;
using UnifiedLuminaireDataTools.Abstract.DataItem;
using UnifiedLuminaireDataTools.Abstract.LightEmittingObj;
using UnifiedLuminaireDataTools.Abstract.Photometry;

namespace LuminaireDataTools.Impl;

/// <summary>
/// Turns files, URLs and bytes into products: ULD and SLD files load as they are; a photometry
/// file becomes a ULD product of one data item with one light-emitting object, filled by the
/// enricher. Products go on to RalneRen through the dispatcher.
/// </summary>
public sealed class UldCreator : IUldCreator
{
    private static readonly SemaphoreSlim DefaultInstanceLock = new(1, 1);
    private static IUldCreator? _defaultInstance;

    private readonly IFileHelper _fileHelper;
    private readonly IDownloader _downloader;
    private readonly IPhotometryLoader _photometryLoader;
    private readonly IProductFactory _productFactory;
    private readonly IUldObjectEnricher _enricher;
    private readonly IUldDispatcher _dispatcher;

    public static IUldCreator DefaultInstance
    {
        get
        {
            // Checking without the lock keeps later reads cheap. The check under the lock makes
            // sure only one creator is built.
            if (_defaultInstance != null)
            {
                return _defaultInstance;
            }

            try
            {
                DefaultInstanceLock.Wait();
                return _defaultInstance ??= new UldCreator(
                    FileHelper.DefaultInstance,
                    Downloader.DefaultInstance,
                    PhotometryLoader.DefaultInstance,
                    ProductFactory.DefaultInstance,
                    UldObjectEnricher.DefaultInstance,
                    UldDispatcher.DefaultInstance);
            }
            finally
            {
                DefaultInstanceLock.Release();
            }
        }
    }

    public UldCreator(
        IFileHelper fileHelper,
        IDownloader downloader,
        IPhotometryLoader photometryLoader,
        IProductFactory productFactory,
        IUldObjectEnricher enricher,
        IUldDispatcher dispatcher)
    {
        _fileHelper = fileHelper;
        _downloader = downloader;
        _photometryLoader = photometryLoader;
        _productFactory = productFactory;
        _enricher = enricher;
        _dispatcher = dispatcher;
    }

    public bool TryCreateUldFromBinary(byte[] data, out IUldProduct product)
    {
        product = null!;
        try
        {
            // An SLD payload is luminaire data but no ULD product, so it fails too.
            return ProductConverter.TryGetAsUldProduct(CreateFromSafeArray(data), out product);
        }
        catch (Exception)
        {
            return false;
        }
    }

    /// <summary>
    /// A product with one data item holding one light-emitting object and its photometric object:
    /// the frame a photometry fills.
    /// </summary>
    public IUldProduct CreateEmptyUld()
    {
        var product = _productFactory.CreateUldProduct();
        var leo = _productFactory.CreateLightEmittingObject(_productFactory.CreateDataItem(product), false);
        leo.PhotometricObject = _productFactory.CreatePhotometricObject();
        return product;
    }

    public DispatchStatus SendToProject(IUldProduct product) => _dispatcher.SendToProject(product);

    public DispatchStatus SendToDatabase(IUldProduct product) => _dispatcher.SendToDatabase(product);

    /// <summary>
    /// SLDHelper.LoadURL hands its URL here, so an http(s) URL is downloaded and a file URI read
    /// from its local path. A missing file throws FileNotFoundException, content that is no
    /// luminaire data InvalidDataException.
    /// </summary>
    public IProduct CreateFromFile(string file)
    {
        if (_fileHelper.TryGetUrl(file, out var url))
        {
            return CreateFromUrl(url);
        }

        if (_fileHelper.TryGetLocalPath(file, out var localPath))
        {
            file = localPath;
        }

        var fileType = _fileHelper.GetFileType(file);
        return fileType switch
        {
            FileType.FileNotExists => throw new FileNotFoundException("Luminaire data file not found", file),
            FileType.Unknown => throw new InvalidDataException($"{file} holds no luminaire data"),
            FileType.ULD or FileType.SLD => LoadProduct(fileType, file),
            _ => CreateFromPhotometry(_photometryLoader.CreatePhotometryData(file), fileType)
        };
    }

    public IProduct CreateFromUrl(string url) => CreateFromSafeArray(_downloader.Download(url));

    public IProduct CreateFromSafeArray(byte[] bytes)
    {
        var fileType = _fileHelper.GetFileType(bytes);
        if (fileType == FileType.Unknown)
        {
            throw new InvalidDataException("The data holds no luminaire data");
        }

        if (fileType is not (FileType.ULD or FileType.SLD))
        {
            return CreateFromPhotometry(_photometryLoader.CreatePhotometryData(bytes), fileType);
        }

        // ULD and SLD products load from files only.
        if (!_fileHelper.TryToSaveTemporary(bytes, out var temporaryFile))
        {
            throw new UnableToCreateTempFileException("Could not save the luminaire data to a temporary file");
        }

        try
        {
            return LoadProduct(fileType, temporaryFile);
        }
        finally
        {
            _fileHelper.TryDelete(temporaryFile);
        }
    }

    public bool TryEnrichPhotometricObj(IUldPhotometricObject photometricObject, string file) =>
        TryEnrich(() => _photometryLoader.CreatePhotometryData(file), data => _enricher.Enrich(photometricObject, data, true));

    public bool TryEnrichPhotometricObj(IUldPhotometricObject photometricObject, byte[] data) =>
        TryEnrich(() => _photometryLoader.CreatePhotometryData(data), photometryData => _enricher.Enrich(photometricObject, photometryData, true));

    public bool TryEnrichDataItem(IUldDataItem dataItem, string file) =>
        TryEnrich(() => _photometryLoader.CreatePhotometryData(file), data => _enricher.Enrich(dataItem, data));

    public bool TryEnrichLightEmittingObj(IUldLightEmittingObject leo, string file) =>
        TryEnrich(() => _photometryLoader.CreatePhotometryData(file), data => _enricher.Enrich(leo, data, true));

    public bool TryEnrichLightEmittingObj(IUldLightEmittingObject leo, byte[] data) =>
        TryEnrich(() => _photometryLoader.CreatePhotometryData(data), photometryData => _enricher.Enrich(leo, photometryData, true));

    public bool TryEnrichProduct(IUldProduct product, string file) =>
        TryEnrich(() => _photometryLoader.CreatePhotometryData(file), data => Enrich(product, data, _fileHelper.GetFileType(file)));

    public bool TryEnrichProduct(IUldProduct product, byte[] data) =>
        TryEnrich(() => _photometryLoader.CreatePhotometryData(data), photometryData => Enrich(product, photometryData, _fileHelper.GetFileType(data)));

    public void Dispose()
    {
        // The creator borrows its helpers and dispatcher; their owners release them.
    }

    private IProduct LoadProduct(FileType fileType, string file)
    {
        IProduct product = fileType == FileType.SLD ? _productFactory.CreateSldProduct() : _productFactory.CreateUldProduct();
        product.LoadFile(file);
        return product;
    }

    private IUldProduct CreateFromPhotometry(IPhotometryData photometryData, FileType fileType)
    {
        var product = CreateEmptyUld();
        Enrich(product, photometryData, fileType);
        return product;
    }

    /// <summary>
    /// Light-emitting objects first, as their enrichment rewrites the data item's shape and size;
    /// then the data items; the product last, as its checksum covers everything below it.
    /// </summary>
    private void Enrich(IUldProduct product, IPhotometryData photometryData, FileType fileType)
    {
        foreach (var dataItem in product.DataItems)
        {
            foreach (var leo in dataItem.LightEmittingObjs)
            {
                _enricher.Enrich(leo, photometryData, true);
            }

            _enricher.Enrich(dataItem, photometryData);
        }

        _enricher.Enrich(product, photometryData, fileType);
    }

    /// <summary>
    /// Any failure, of loading or parsing the photometry or of filling the object, gives false.
    /// </summary>
    private static bool TryEnrich(Func<IPhotometryData> load, Action<IPhotometryData> enrich)
    {
        try
        {
            enrich(load());
            return true;
        }
        catch (Exception)
        {
            return false;
        }
    }
}
