/*
 * Classifies luminaire and photometry files by extension and by content, and offers small file and
 * URI helpers that report failure through return values. Classification tries the extension first,
 * using the product factory for SLD and ULD and the photometry-suite detector for other types.
 * When that yields Unknown, the file's bytes go through a content chain that ends with a trial
 * parse. Photometry-suite file types are then translated into this library's FileType values.
 */
using System;
using System.IO;
using System.Threading;
using Landeno.PhotometrySuite.Core.Enums;
using Landeno.PhotometrySuite.Import.Enums;
using LuminaireDataTools.Abstracts;

namespace LuminaireDataTools.Impl;

public sealed class FileHelper : IFileHelper
{
    private static IFileHelper? _defaultInstance;
    private readonly IPhotometrySuiteFactory _photometrySuiteFactory;
    private readonly IProductFactory _productFactory;
    private static readonly SemaphoreSlim DefaultInstanceLock = new(1, 1);

    public static IFileHelper DefaultInstance
    {
        get
        {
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

                return _defaultInstance ??= new FileHelper(
                    PhotometrySuiteFactory.DefaultInstance,
                    ProductFactory.DefaultInstance);
            }
            finally
            {
                DefaultInstanceLock.Release();
            }
        }
    }

    public FileHelper(
        IPhotometrySuiteFactory photometrySuiteFactory,
        IProductFactory productFactory)
    {
        _photometrySuiteFactory = photometrySuiteFactory;
        _productFactory = productFactory;
    }

    /// <inheritdoc />
    public bool TryDelete(string file)
    {
        // Any exception counts as failure. File.Delete does not throw for a missing file, so an
        // absent path still returns true.
        try
        {
            File.Delete(file);
            return true;
        }
        catch
        {
            return false;
        }
    }

    /// <inheritdoc />
    public bool Exists(string file)
    {
        return File.Exists(file);
    }

    /// <inheritdoc />
    public FileType GetFileType(string file)
    {
        // A missing file is reported as FileNotExists instead of throwing.
        if (!Exists(file))
        {
            return FileType.FileNotExists;
        }

        var fileType = GetFileTypeByExtension(file);

        if (fileType != FileType.Unknown)
        {
            return fileType;
        }

        // Only reached when the extension gave Unknown, including an .sld or .uld file the product
        // factory cannot read; the whole file is then loaded into memory.
        return GetFileTypeByContent(File.ReadAllBytes(file));
    }

    /// <inheritdoc />
    public FileType GetFileType(byte[] data)
    {
        return GetFileTypeByContent(data);
    }

    /// <inheritdoc />
    public bool TryGetUrl(string path, out string url)
    {
        url = string.Empty;

        if (!TryGetAsUri(path, out var uri))
        {
            return false;
        }

        // Uri.Scheme is lower-case, so the ordinal comparison also accepts an upper-case scheme in
        // the input. Any scheme other than http or https, such as file, is rejected.
        if (!string.Equals(uri?.Scheme, Uri.UriSchemeHttp, StringComparison.Ordinal) &&
            !string.Equals(uri?.Scheme, Uri.UriSchemeHttps, StringComparison.Ordinal))
        {
            return false;
        }

        url = uri?.AbsoluteUri ?? string.Empty;
        return !string.IsNullOrWhiteSpace(url);
    }

    /// <inheritdoc />
    public bool TryGetLocalPath(string path, out string localPath)
    {
        localPath = string.Empty;

        if (!TryGetAsUri(path, out var uri))
        {
            return false;
        }

        // An absolute drive-letter path also parses as a file URI, so plain local paths pass as
        // well as file: URIs.
        if (!string.Equals(uri?.Scheme, Uri.UriSchemeFile, StringComparison.Ordinal))
        {
            return false;
        }

        localPath = uri?.LocalPath ?? string.Empty;
        return !string.IsNullOrWhiteSpace(localPath);
    }

    /// <inheritdoc />
    public bool TryToSaveTemporary(byte[] bytes, out string savedAt)
    {
        savedAt = string.Empty;

        // A random name with a .tmp suffix in the temp folder makes collisions unlikely; on
        // success the file is left for the caller to remove.
        var tempFile = Path.Combine(Path.GetTempPath(), CreateRandomFilename());

        try
        {
            File.WriteAllBytes(tempFile, bytes);
            savedAt = tempFile;

            return true;
        }
        catch
        {
            // A partly written file is removed; savedAt stays empty and false is returned.
            TryDelete(tempFile);
        }

        return false;
    }


    private FileType GetFileTypeByExtension(string file)
    {
        var extension = Path.GetExtension(file);

        // For .sld and .uld the extension only counts if the product factory can read the file;
        // otherwise Unknown sends GetFileType on to content detection.
        if (extension.Equals(".sld", StringComparison.OrdinalIgnoreCase))
        {
            if (!_productFactory.IsSldReadable(file))
            {
                return FileType.Unknown;
            }

            return FileType.SLD;
        }

        if (extension.Equals(".uld", StringComparison.OrdinalIgnoreCase))
        {
            if (!_productFactory.IsUldReadable(file))
            {
                return FileType.Unknown;
            }

            return FileType.ULD;
        }

        // Other extensions are mapped by the photometry-suite detector.
        var fileTypeDetector = _photometrySuiteFactory.CreateFileTypeDetector();
        var type = fileTypeDetector.GetPhotometryTypeByExtension(file);

        return GetFileTypeFromPhotometryFileType(type);
    }

    private FileType GetFileTypeByContent(byte[] data)
    {
        // ULD is tried before SLD, and the photometry detector runs only after both fail.
        if (_productFactory.IsUldReadable(data))
        {
            return FileType.ULD;
        }

        if (_productFactory.IsSldReadable(data))
        {
            return FileType.SLD;
        }

        return GetFileTypeFromNonUldData(data);
    }

    private FileType GetFileTypeFromNonUldData(byte[] data)
    {
        using var ms = new MemoryStream(data);

        var fileTypeDetector = _photometrySuiteFactory.CreateFileTypeDetector();
        var type = fileTypeDetector.GetPhotometryTypeByContent(ms);

        if (type != PhotometryFileType.Unknown)
        {
            return GetFileTypeFromPhotometryFileType(type);
        }

        // When the detector cannot tell, a successful trial parse classifies the data as Eulumdat;
        // otherwise it is Unknown.
        return IsPhotometryParsable(ms) ? FileType.Eulumdat : FileType.Unknown;
    }

    private bool IsPhotometryParsable(MemoryStream ms)
    {
        try
        {
            var parser = _photometrySuiteFactory.CreatePhotometryParser(LorReturnMode.ReturnAny);
            parser.Parse(ms, false, 0.05);
            return true;
        }
        catch (Landeno.PhotometrySuite.Import.ParserException ex) when (ex.InnerException is Landeno.PhotometrySuite.Import.LuminaireFluxIsZeroException)
        {
            // A parse that fails only because the luminaire flux is zero still shows the data
            // holds readable photometry, so it counts as parsable.
            return true;
        }
        catch
        {
            return false;
        }
    }

    private static bool TryGetAsUri(string path, out Uri? uri)
    {
        return Uri.TryCreate(path, UriKind.Absolute, out uri);
    }

    private static FileType GetFileTypeFromPhotometryFileType(PhotometryFileType photometryFileType)
    {
        return photometryFileType switch
        {
#pragma warning disable CS0618
            PhotometryFileType.Unknown => FileType.Unknown,
#pragma warning restore CS0618
            PhotometryFileType.Eulumdat => FileType.Eulumdat,
            PhotometryFileType.Eulumdat2 => FileType.Eulumdat2,
            PhotometryFileType.Ies => FileType.Ies,
            PhotometryFileType.CibseTm14 => FileType.CibseTm14,
            PhotometryFileType.Ltli => FileType.Ltli,
            _ => FileType.Unknown
        };
    }

    private static string CreateRandomFilename()
    {
        return Path.GetRandomFileName() + ".tmp";
    }
}
