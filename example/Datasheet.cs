/*
 * Builds a datasheet PDF for one sample article. A SQLite catalogue file is created from a schema
 * script and filled with one luminaire, its LDC and picture files, mounting names and size
 * attributes. DBA then opens that file and PdfCreator renders the article from SampleArticle. The
 * variant argument empties the German name, drops the second group, or stores the picture in place
 * of the LDC.
 */
using Microsoft.Data.Sqlite;
using Microsoft.Extensions.Logging;
using PdfDocument.Model;
using PdfDocument.StructureArticle;
using Structure;
using File = Structure.File;

/// <summary>Part 006: the datasheet PDF of an article of a catalogue made from Structure's schema.</summary>
static class DatasheetCommands
{
    [Command("datasheet", "<ldc> <picture> <out.pdf> [full|no-name|no-group2|bad-ldc]  (catalogue written to <out.pdf>.dxb)")]
    static void Datasheet(string[] args)
    {
        var variant = args.Length > 3 ? args[3] : "full";
        var catalogue = args[2] + ".dxb";
        // bad-ldc reads the picture bytes as the LDC, so file 101 holds image data.
        var ldc = System.IO.File.ReadAllBytes(variant == "bad-ldc" ? args[1] : args[0]);
        MakeCatalogue(catalogue, ldc, System.IO.File.ReadAllBytes(args[1]));

        using var loggerFactory = LoggerFactory.Create(b => b.AddSimpleConsole(o => o.SingleLine = true));
        var dba = new DBA(catalogue);
        dba.OpenDBConnection();
        var creator = new PdfCreator(dba, new PdfManufacturerInfo { Name = "Lumen Works GmbH", Address = "Lichtstraße 1\n12345 Leuchtstadt", Website = "www.example.com" },
            loggerFactory.CreateLogger<PdfCreator>()) { Font = "DejaVu Sans" };
        // 1031 is the same key that the sample uses for its German names and its mounting name.
        creator.CreatePdf(SampleArticle(System.IO.File.ReadAllBytes(args[1]), variant), 1031, args[2]);
        dba.CloseDBConnection();
        Console.WriteLine($"{args[2]}: {new FileInfo(args[2]).Length} bytes, catalogue {catalogue}");
    }

    /// <summary>A catalogue with the LDC (file 101), a box of 600x300x80 mm and German mounting names.</summary>
    private static void MakeCatalogue(string path, byte[] ldc, byte[] picture)
    {
        // Deleting first makes every run start from an empty database; File.Delete does nothing
        // when the file is missing.
        System.IO.File.Delete(path);
        using var connection = new SqliteConnection($"Data Source={path};Pooling=False");
        connection.Open();
        // Catalogue.sql next to the executable creates the tables. The INSERT statements below
        // have no column lists, so their values must follow the column order of those tables.
        Run(System.IO.File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Catalogue.sql")));
        Run("INSERT INTO Luminaires VALUES (1, 'LI-600-830')");
        // File ids 101 and 102 are the ones that SampleArticle refers to for the LDC and the
        // picture.
        Run("INSERT INTO Files VALUES (101, 3, 'linea.ldt', @p0), (102, 1, 'linea.png', @p1)", ldc, picture);
        // Mounting type 2 gets two names, one under key 1031 and one under 0; the article's
        // mounting node uses type 2.
        Run("INSERT INTO MountingTypes VALUES (2, 1, 1031, 'Deckenanbau'), (2, 1, 0, 'Surface mounted')");
        Run("INSERT INTO LS_Attribute VALUES (1, '4ff360bf30b2442ea7046b50ac672eb3', 'length'), (2, 'f541a542d25944b695e494d970e1c7d9', 'width'), (3, '3e76e2c678d54090ad506d147a37df5e', 'height')");
        Run("INSERT INTO LS_AttributeValues VALUES (1, 1, 0.6), (1, 2, 0.3), (1, 3, 0.08)");

        // Binds values by position to @p0, @p1 and so on, so the SQL text must use those names in
        // that order.
        void Run(string sql, params object[] values)
        {
            using var command = connection.CreateCommand();
            command.CommandText = sql;
            for (var i = 0; i < values.Length; i++)
                command.Parameters.AddWithValue($"@p{i}", values[i]);
            command.ExecuteNonQuery();
        }
    }

    /// <summary>
    /// Article 1 with a picture, groups of level 1 and 2, IP65, and three lamp data: the main LED
    /// lamp, an optional lamp and an emergency module on a second LEO.
    /// </summary>
    internal static Article SampleArticle(byte[] picture, string variant)
    {
        Equipment gear = new() { ID = 201, NoLamps = 1, TotalLoad = 26.04 }, emergencyGear = new() { ID = 202, NoLamps = 2, TotalLoad = 3 };
        // Power is flux divided by 120: 3000 gives 25, 4000 about 33.33, and 150 gives 1.25.
        Lamp Led(int id, string name, double flux, string cct) => new() { ID = id, Names = { [0] = name }, LampData = new() { Flux = flux, ColorTemperature = cct, Power = flux / 120 } };
        var module = new Module
        {
            ID = 301, NodeSubType = 33, Names = { [0] = "Emergency module" },
            Channels = [new() { Lamp = Led(302, "LED", 150, ""), Equipment = new() { NoLamps = 1 } }],
        };
        return new Article
        {
            ID = 1,
            Names = { [0] = "Linea 600", [1031] = variant == "no-name" ? "" : "Linea 600 Deckenleuchte" },
            Numbers = { [0] = "LI-600-830" },
            Descriptions = { [0] = "Surface-mounted LED luminaire with opal diffuser.", [1031] = "LED-Anbauleuchte mit opaler Abdeckung." },
            IkRating = "IK06",
            Picture = new File { ID = 102, BinaryContent = picture },
            Groups = variant == "no-group2" ? [new() { NodeSubType = 8, Names = { [0] = "Linea" } }]
                : [new() { NodeSubType = 8, Names = { [0] = "Linea" } }, new() { NodeSubType = 9, Names = { [0] = "Office", [1031] = "Büro" } }],
            DesignCategories = [new() { NodeSubType = 25, Names = { [1031] = "65" } }],
            MountingNode = new Mounting { MountingType = 2, LandenoDefined = true },
            DataItems =
            [
                new()
                {
                    LEOList =
                    [
                        new() { LightEmittingSurface = new() { LDC = new File { ID = 101, NodeSubType = 3 }, SizeX = 0.56, SizeY = 0.26 },
                            LampData = new() { Equip = gear, Lamp = Led(401, "LED 3000 lm", 3000, "3000K") },
                            LampDataOptionals = [new() { SortNo = 1, Equip = gear, Lamp = Led(402, "LED 4000 lm", 4000, "4000k") }] },
                        new() { LightEmittingSurface = new() { Emergency = true, LDC = new File { ID = 101, NodeSubType = 3 } },
                            LampData = new() { Equip = emergencyGear, Module = module } },
                    ],
                },
            ],
        };
    }
}
