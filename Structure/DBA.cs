using System.Data;
using System.Data.OleDb;
using Landeno.Data.OleDatabases;

namespace Structure;

/// <summary>
/// Access to one catalogue file. The connection is opened and closed by the caller; every query
/// needs it open. The last flag of the reading methods decides whether a failure throws or
/// yields null.
/// </summary>
public class DBA(string catalogueFilePath)
{
    private readonly OleDatabase database = new(catalogueFilePath);

    public void OpenDBConnection() => database.Open();

    public void CloseDBConnection() => database.Close();

    public DataTable GetLuminaireTable() => database.ExecuteQuery("SELECT * FROM Luminaires", null);

    public DataTable? ExecuteDBQuery(string sql, OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>? parameters, bool throwOnError)
    {
        try
        {
            return database.ExecuteQuery(sql, parameters);
        }
        catch (Exception) when (!throwOnError)
        {
            return null;
        }
    }

    /// <summary>The file with that node id; without content only its id and subtype are read.</summary>
    public File? GetFile(int fileId, bool withContent, bool throwIfMissing)
    {
        var parameters = new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>
        {
            new("[FileID:]", OleDbType.Integer, fileId),
        };
        var sql = "SELECT FileID, NodeSubType" + (withContent ? ", BinaryContent" : "") + " FROM Files WHERE FileID = [FileID:]";
        using var table = ExecuteDBQuery(sql, parameters, throwIfMissing);
        if (table == null || table.Rows.Count == 0)
            return throwIfMissing ? throw new KeyNotFoundException($"File {fileId} is not in the catalogue.") : null;

        var row = table.Rows[0];
        return new File
        {
            ID = Convert.ToInt32(row["FileID"]),
            NodeSubType = Convert.ToInt32(row["NodeSubType"]),
            BinaryContent = withContent && row["BinaryContent"] is byte[] content ? content : [],
        };
    }

    /// <summary>
    /// The name of a mounting type in a language. Catalogue-defined and standard (Landeno-defined)
    /// types are numbered separately. Missing gives an empty name unless told to throw.
    /// </summary>
    public string GetMountingTypeName(int mountingType, bool landenoDefined, int langId, bool throwIfMissing)
    {
        var parameters = new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>
        {
            new("[MountingType:]", OleDbType.Integer, mountingType),
            new("[LandenoDefined:]", OleDbType.Boolean, landenoDefined),
            new("[LanguageID:]", OleDbType.Integer, langId),
        };
        using var table = ExecuteDBQuery("SELECT Name FROM MountingTypes WHERE MountingType = [MountingType:] AND LandenoDefined = [LandenoDefined:] AND LanguageID = [LanguageID:]", parameters, throwIfMissing);
        if (table != null && table.Rows.Count > 0)
            return Convert.ToString(table.Rows[0][0]) ?? string.Empty;
        return throwIfMissing ? throw new KeyNotFoundException($"Mounting type {mountingType} has no name in language {langId}.") : string.Empty;
    }
}
