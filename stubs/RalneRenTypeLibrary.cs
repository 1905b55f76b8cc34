// Stand-in for the host program RalneRen's COM type library: the interfaces through which RalneRen
// calls 003's SLDHelper and PlugInHelper, and the operation enum it passes. Each member is declared
// as 003 implements it; COM's 1/0 results are ints, its VARIANTs objects.
namespace Landeno.Ralneren.LuminaireDataTools;

/// <summary>What RalneRen does with one article of an SLD bundle.</summary>
public enum tagSLDOperation
{
    SLDOP_UNDEF,
    SLDOP_REMOVE,
    SLDOP_ADD_ALWAYS,
    SLDOP_ADD_IF_NEWER
}

/// <summary>An SLD bundle of ULD products as RalneRen builds, saves and loads it.</summary>
public interface ISLDHelper2
{
    object Products { get; }

    object SLDOperations { get; }

    string Manufacturer { get; set; }

    string SLDVersion { get; }

    string Description { get; set; }

    void LoadFile(string bstrFilename);

    void SaveFile(string bstrFilename);

    void LoadURL(string bstrURL, int bAsynchronous, int bShowUI);

    void AddProduct(object pProduct);

    void AddULDFile(string bstrFilename);

    void RemoveProduct(int lArticleID);

    void Clear();

    void AddSLDOperation(int lArticleID, tagSLDOperation operation);

    void RemoveSLDOperation(int lArticleID);

    void CreateDatabaseDiff(string bstrOldDB, string bstrNewDB, string bstrNewLDCPath, string bstrNewPicturePath, string bstrNewM3DPath);

    void CreateFromDatabase(object varArticleIDs, string bstrDB, string bstrLDCPath, string bstrPicturePath, string bstrM3DPath);

    void UpdatePlugIn(string bstrManufacturer);

    void UpdatePlugInDatabase(string bstrManufacturer, string bstrDB, string bstrLDCPath, string bstrPicturePath, string bstrM3DPath);
}

/// <summary>One operation of an SLD bundle, read-only.</summary>
public interface ISLDOperation2
{
    int ArticleID { get; }

    int OperationType { get; }

    object Product { get; }

    int Status { get; }
}

/// <summary>File and host helpers RalneRen's plug-ins call.</summary>
public interface IPlugInHelper
{
    int FileExists(string bstrFilename);

    int DeleteFile(string bstrFilename);

    int IsRalneRenInstalled();

    int IsRalneRenRunning();

    void WriteProfileString(string bstrFilename, string bstrSectionName, string bstrValueName, string bstrValue);

    string ReadProfileString(string bstrFilename, string bstrSectionName, string bstrValueName);

    int OpenFile(string bstrFilename, int bWrite);

    int CreateFile(string bstrFilename);

    void CloseFile(int lHandle);

    void WriteLine(int lHandle, string bstrLine);

    int ReadLine(int lHandle, out object pLine);
}
