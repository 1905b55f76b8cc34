/*
 * Holds one SLD bundle in a mutable field and lets a COM-style caller load, build, edit and save
 * it. LoadFile and LoadURL replace the bundle, Clear resets it, and the product and operation
 * methods change it in place. Every product added goes through one private path that keeps a
 * single manufacturer per bundle and one product per article id. Products and SLDOperations hand
 * out wrapped snapshots of the current bundle's lists. Argument and load failures surface as
 * WrappedCOMException, with the underlying exception as the inner one.
 */
using System;
using System.IO;
using System.Linq;
using Landeno.Ralneren.UnifiedLuminaireData;
using LuminaireDataTools.Abstracts;
using LuminaireDataTools.Extensions;
using LuminaireDataTools.Impl;
using M3DToolBoxLegacy.Impl.Exceptions;
using UnifiedLuminaireDataTools.Abstract.Sld;
using UnifiedLuminaireDataTools.Impl;
using UnifiedLuminaireDataTools.Impl.Sld;
using Product = Landeno.Ralneren.UnifiedLuminaireData.Product;

namespace Landeno.Ralneren.LuminaireDataTools
{
    public class SLDHelper : ISLDHelper2
    {
        private const string ManufacturerKey = "Manufacturer";
        private readonly IUldCreator _uldCreator = UldCreator.DefaultInstance;
        /// <summary>
        /// Supplies the corrected manufacturer name that AddProduct compares against the bundle and
        /// then stores.
        /// </summary>
        private readonly IPluginHelper _plugInHelper = PluginHelper.DefaultInstance;
        /// <summary>
        /// The current bundle. LoadFile, LoadURL and Clear replace it whole, so wrappers taken
        /// earlier keep pointing at the old bundle's items.
        /// </summary>
        private ISldProduct _sldProduct = new SldProduct();

        /// <summary>
        /// Builds a fresh array of wrappers on each read, so a collection already returned does not
        /// see later additions or removals. Cast throws if a stored product is not a UldProduct.
        /// </summary>
        public object Products =>
            new StaticCollection(_sldProduct.Products.Cast<UldProduct>().Select(x => new ProductClass(x)).ToArray());

        public object SLDOperations => new StaticCollection(_sldProduct.Operations.Cast<SldOperation>().Select(x => new SLDOperation(x)).ToArray());

        public string Manufacturer
        {
            // A missing key reads as an empty string, which AddProduct treats as no manufacturer
            // fixed yet.
            get => _sldProduct.Attributes.TryGetValue(ManufacturerKey, out string manufacturer) ? manufacturer : string.Empty;
            set
            {
                // Because empty names are refused, a manufacturer that has been set always reads
                // back as non-empty.
                if (value.Length == 0)
                {
                    throw new WrappedCOMException("Manufacturer has length 0", new ArgumentException());
                }

                _sldProduct.Attributes[ManufacturerKey] = value;
            }
        }

        public string SLDVersion => _sldProduct.Version.ToString();

        private const string DescriptionKey = "Description";

        public string Description
        {
            get => _sldProduct.Attributes.TryGetValue(DescriptionKey, out string description) ? description : string.Empty;
            set
            {
                // Null or empty input is ignored rather than stored, so once a description is set,
                // only Clear or a load can drop it.
                if (string.IsNullOrEmpty(value))
                {
                    return;
                }

                _sldProduct.Attributes[DescriptionKey] = value;
            }
        }

        public void LoadFile(string bstrFilename)
        {
            if (bstrFilename.Length == 0)
            {
                throw new WrappedCOMException("bstrFilename has length 0", new ArgumentException());
            }

            if (!File.Exists(bstrFilename))
            {
                throw new WrappedCOMException("File not found", new FileNotFoundException());
            }

            // Unreadable files, and names whose extension is not exactly ".sld", return silently
            // and leave the bundle unchanged. The comparison is case-sensitive, so "a.SLD" is
            // skipped.
            if (!_sldProduct.IsFileReadable(bstrFilename) || Path.GetExtension(bstrFilename) != ".sld")
            {
                return;
            }

            try
            {
                // The old bundle is discarded before loading. If LoadFile throws, the field keeps
                // the new and possibly partly filled object rather than the previous contents.
                _sldProduct = new SldProduct();
                _sldProduct.LoadFile(bstrFilename);
            }
            catch (Exception ex)
            {
                throw new WrappedCOMException("Loading sld failed", ex);
            }
        }

        public void SaveFile(string bstrFilename)
        {
            if (bstrFilename.Length == 0)
            {
                throw new WrappedCOMException("bstrFilename has length 0", new ArgumentException());
            }

            _sldProduct.SaveFile(bstrFilename);
        }

        public void LoadURL(string bstrURL, int bAsynchronous, int bShowUI)
        {
            if (bstrURL.Length == 0)
            {
                throw new WrappedCOMException("bstrURL has length 0", new ArgumentException());
            }

            try
            {
                // The string is passed to CreateFromFile. A result that is not an SLD becomes an
                // InvalidDataException, which the catch below wraps like any other failure. The
                // bundle is replaced only on success.
                if (_uldCreator.CreateFromFile(bstrURL).TryGetAsSldProduct(out ISldProduct? sldProduct))
                {
                    _sldProduct = sldProduct;
                    return;
                }

                throw new InvalidDataException("File is an uld not a sld");
            }
            catch (Exception ex)
            {
                throw new WrappedCOMException("Loading sld failed", ex);
            }
        }

        private void AddProduct(UnifiedLuminaireDataTools.Abstract.IUldProduct product)
        {
            string? manufacturer = _plugInHelper.GetCorrectManufacturerName(product.Manufacturer);
            string sldManufacturer = Manufacturer;
            // Worked case: while the bundle manufacturer is empty, any product is accepted. Once
            // it is set to a name, a product whose corrected name differs is refused before
            // anything changes.
            if (sldManufacturer.Length > 0 && manufacturer != sldManufacturer)
            {
                throw new WrappedCOMException(
                    "A sld may only contains ULD from one manufacturer",
                    new ArgumentException(nameof(product))
                );
            }

            // An existing product with the same article id is replaced, which keeps article ids
            // unique among products added through this path.
            var sameArticleIdProduct = _sldProduct.Products.FirstOrDefault(x => x.ArticleId == product.ArticleId);
            if (sameArticleIdProduct != null)
            {
                _sldProduct.Products.Remove(sameArticleIdProduct);
            }

            _sldProduct.Products.Add(product);

            // Set after the add, so the first accepted product fixes the manufacturer for every
            // later one.
            Manufacturer = manufacturer;
        }

        public void AddProduct(object pProduct)
        {
            if (pProduct == null)
            {
                throw new WrappedCOMException("Argument is NULL", new ArgumentNullException(nameof(pProduct)));
            }

            // A non-null argument must be of the Product type. Anything else fails the cast with
            // an InvalidCastException that is not wrapped.
            AddProduct(((Product) pProduct).UldProduct);
        }

        public void AddULDFile(string bstrFilename)
        {
            if (bstrFilename.Length == 0)
            {
                throw new WrappedCOMException("bstrFilename has length 0", new ArgumentException());
            }

            var product = new UldProduct();
            try
            {
                product.LoadFile(bstrFilename);
            }
            catch (Exception ex)
            {
                throw new WrappedCOMException("Failed to load uld", ex);
            }

            // Manufacturer conflicts are raised here, outside the try, so they are not reported as
            // "Failed to load uld".
            AddProduct(product);
        }

        public void RemoveProduct(int lArticleID)
        {
            // Unknown ids do nothing, and only the first matching product is removed.
            var product = _sldProduct.Products.FirstOrDefault(x => x.ArticleId == lArticleID);
            if (product == null)
            {
                return;
            }

            _sldProduct.Products.Remove(product);
        }

        /// <summary>
        /// Drops products, operations and attributes, including Manufacturer, so the next product
        /// added may come from any manufacturer.
        /// </summary>
        public void Clear() => _sldProduct = new SldProduct();

        public void AddSLDOperation(int lArticleID, tagSLDOperation operation)
        {
            // An existing operation for the article only has its type changed. Enum values outside
            // the known set throw from ToSldOperationType.
            var sldOperation = _sldProduct.Operations.FirstOrDefault(x => x.ArticleId == lArticleID);
            if (sldOperation != null)
            {
                sldOperation.OperationType = operation.ToSldOperationType();
                return;
            }

            // The new operation is given the bundle as its parent and is not added to Operations
            // in this method.
            new SldOperation(_sldProduct)
            {
                ArticleId = lArticleID,
                OperationType = operation.ToSldOperationType()
            };
        }

        public void RemoveSLDOperation(int lArticleID)
        {
            // Removes the first operation for the article, if there is one. Ids that are not
            // present do nothing.
            var sldOperation = _sldProduct.Operations.FirstOrDefault(x => x.ArticleId == lArticleID);
            if (sldOperation != null)
            {
                _sldProduct.Operations.Remove(sldOperation);
            }
        }

        public void CreateDatabaseDiff(string bstrOldDB, string bstrNewDB, string bstrNewLDCPath, string bstrNewPicturePath,
            string bstrNewM3DPath) =>
            throw new WrappedCOMException("Not implemented", new NotImplementedException());

        public void CreateFromDatabase(object varArticleIDs, string bstrDB, string bstrLDCPath, string bstrPicturePath, string bstrM3DPath) =>
            throw new WrappedCOMException("Not implemented", new NotImplementedException());

        public void UpdatePlugIn(string bstrManufacturer) => throw new WrappedCOMException("Not implemented", new NotImplementedException());

        public void UpdatePlugInDatabase(string bstrManufacturer, string bstrDB, string bstrLDCPath, string bstrPicturePath, string bstrM3DPath) =>
            throw new WrappedCOMException("Not implemented", new NotImplementedException());
    }
}
