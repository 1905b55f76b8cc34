/*
 * Creates throwaway SQLite catalogue files from the shipped schema, then exercises DBA lookups and
 * the in-memory lamp-data and dimension helpers on Article. TestCatalogue.Create runs the schema
 * script before any row, so every INSERT finds its table. DBA opens the file by path and needs
 * OpenDBConnection before queries. The ULD-engine tests build LEO and Article objects in memory,
 * without a database.
 */
using Microsoft.Data.Sqlite;
using Structure;

namespace Program.Tests;

/// <summary>Makes catalogue files from the schema Structure ships.</summary>
internal static class TestCatalogue
{
    /// <summary>A new catalogue holding the rows of the given INSERTs (values bound as @p0, @p1, ...).</summary>
    public static string Create(params (string Sql, object[] Values)[] rows)
    {
        // A GUID file name keeps parallel tests apart. The file is left in the temp folder
        // afterwards.
        var path = Path.Combine(Path.GetTempPath(), $"catalogue-{Guid.NewGuid():N}.dxb");
        // With pooling off, disposing the connection releases the file instead of keeping it open
        // in a pool.
        using var connection = new SqliteConnection($"Data Source={path};Pooling=False");
        connection.Open();
        // Prepend puts the schema script first; its empty value array binds no parameters. The
        // whole script runs as one command.
        foreach (var (sql, values) in rows.Prepend((System.IO.File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Catalogue.sql")), [])))
        {
            using var command = connection.CreateCommand();
            command.CommandText = sql;
            for (var i = 0; i < values.Length; i++)
                command.Parameters.AddWithValue($"@p{i}", values[i]);
            command.ExecuteNonQuery();
        }
        return path;
    }
}

public class CatalogueDbaTests
{
    private static DBA OpenSample()
    {
        // Both MountingTypes rows share type 2 and language 1031; only the boolean column tells
        // them apart.
        var dba = new DBA(TestCatalogue.Create(
            ("INSERT INTO Luminaires VALUES (@p0, @p1)", [7, "A-7"]),
            ("INSERT INTO Files VALUES (@p0, @p1, @p2, @p3)", [11, 3, "a.ldt", new byte[] { 1, 2, 3 }]),
            ("INSERT INTO MountingTypes VALUES (@p0, @p1, @p2, @p3)", [2, true, 1031, "Deckeneinbau"]),
            ("INSERT INTO MountingTypes VALUES (@p0, @p1, @p2, @p3)", [2, false, 1031, "Eigene Montage"])));
        dba.OpenDBConnection();
        return dba;
    }

    [Fact]
    public void Failing_query_throws_only_when_told()
    {
        var dba = OpenSample();
        // With the last argument false, a failing query yields null; with true, the error
        // propagates.
        Assert.Null(dba.ExecuteDBQuery("SELECT Nothing FROM Nowhere", null, false));
        Assert.ThrowsAny<Exception>(() => dba.ExecuteDBQuery("SELECT Nothing FROM Nowhere", null, true));

        dba.CloseDBConnection();
        // Once the connection is closed, lookups throw InvalidOperationException.
        Assert.Throws<InvalidOperationException>(() => dba.GetLuminaireTable());
    }

    [Fact]
    public void GetFile_reads_content_only_when_asked_and_null_or_throws_when_missing()
    {
        var dba = OpenSample();
        var file = dba.GetFile(11, true, false)!;
        Assert.Equal((11, 3), (file.ID, file.NodeSubType));
        Assert.Equal([1, 2, 3], file.BinaryContent);
        // Without the content flag, BinaryContent is empty rather than null.
        Assert.Empty(dba.GetFile(11, false, false)!.BinaryContent);
        Assert.Null(dba.GetFile(12, true, false));
        Assert.Throws<KeyNotFoundException>(() => dba.GetFile(12, true, true));
    }

    [Theory]
    [InlineData(2, true, 1031, "Deckeneinbau")]
    [InlineData(2, false, 1031, "Eigene Montage")]
    [InlineData(2, true, 1033, "")]
    [InlineData(3, true, 1031, "")]
    public void GetMountingTypeName_by_type_origin_and_language(int type, bool landenoDefined, int langId, string expected)
    {
        // An unknown language (1033) or type (3) gives an empty string, not null.
        Assert.Equal(expected, OpenSample().GetMountingTypeName(type, landenoDefined, langId, false));
    }
}

public class CatalogueUldEngineTests
{
    private static LEO Leo(LampData? main, params LampData[] optionals) => new() { LampData = main, LampDataOptionals = [.. optionals] };

    [Fact]
    public void Lamp_data_are_main_then_optional_each_once_and_optionals_sort_by_SortNo()
    {
        LampData a = new() { SortNo = 2 }, b = new() { SortNo = 1 }, c = new() { SortNo = 3 };
        var leo = Leo(null, c, a, b);
        // Trace: the first LEO gives a (main) then b (optional). The second LEO has no main and
        // the optionals c, a, b, of which only c is new. The result is therefore a, b, c, each
        // once.
        var article = new Article { DataItems = [new() { LEOList = [Leo(a, b), leo] }] };

        Assert.Equal([a, b, c], article.GetLampData());
        // Sorting by SortNo (b=1, a=2, c=3) gives b, a, c.
        leo.LampDataOptionals.Sort();
        Assert.Equal([b, a, c], leo.LampDataOptionals);
    }

    [Fact]
    public void Leo_dimensions_come_from_the_first_surface_with_a_size()
    {
        var sized = new LEO { LightEmittingSurface = new() { SizeX = 0.6, SizeY = 0.3 } };
        // The first data item's LEO has no surface, so it is skipped.
        var article = new Article { DataItems = [new() { LEOList = [new LEO()] }, new() { LEOList = [sized] }] };

        // 0.6 m by 0.3 m, multiplied by 1000, gives 600 by 300; Z stays 0.
        Assert.Equal(new Vector3D(600, 300, 0), article.GetFirstDataItemWithLeoDimensionsInMeter() * 1000);
        // An article with no data items gives the default vector, not an exception.
        Assert.Equal(default, new Article().GetFirstDataItemWithLeoDimensionsInMeter());
    }
}
