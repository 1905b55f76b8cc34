// Stand-in for the maker's OLE DB catalogue engine (Landeno.Data.OleDatabases), which needs the
// Windows OLE DB providers: the catalogue here is an SQLite file with the schema Structure ships.
using System.Data;
using System.Data.OleDb;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;

namespace Landeno.Data.OleDatabases;

/// <summary>A named query parameter: <c>[Name:]</c> in the SQL text is bound to <see cref="Value"/>.</summary>
public class OleDatabaseCommandParameter(string name, OleDbType type, object value)
{
    public string Name { get; } = name;
    public OleDbType Type { get; } = type;
    public object Value { get; } = value;
}

public class OleDatabaseCommandParameterCollection<T> : List<T> where T : OleDatabaseCommandParameter;

/// <summary>One catalogue file, opened and closed explicitly; queries return filled tables.</summary>
public class OleDatabase(string path)
{
    private static readonly Regex Placeholder = new(@"\[(\w+):\]");
    private SqliteConnection? connection;

    public void Open()
    {
        // Mode=ReadWrite: a missing catalogue is an error, not a new empty file.
        connection = new SqliteConnection(new SqliteConnectionStringBuilder { DataSource = path, Mode = SqliteOpenMode.ReadWrite }.ToString());
        connection.Open();
    }

    public void Close()
    {
        connection?.Dispose();
        connection = null;
    }

    public DataTable ExecuteQuery(string sql, IEnumerable<OleDatabaseCommandParameter>? parameters)
    {
        if (connection == null)
            throw new InvalidOperationException("The catalogue connection is not open.");
        using var command = connection.CreateCommand();
        // SQLite reads [x] as a quoted name, so each [Name:] placeholder becomes @Name.
        command.CommandText = Placeholder.Replace(sql, "@$1");
        foreach (var p in parameters ?? [])
            command.Parameters.AddWithValue(Placeholder.Replace(p.Name, "@$1"), p.Value ?? DBNull.Value);
        using var reader = command.ExecuteReader();
        var table = new DataTable();
        table.Load(reader);
        return table;
    }
}
