/*
 * Converts between a rectangular double matrix and JSON nested arrays, one inner array per row.
 * Write emits the rows in order, and Read deserializes the JSON as a jagged array and then copies
 * it into the matrix.
 */
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Landeno.Datahub.Telemetry.Tracking.Converter;

internal sealed class MultidimensionalDoubleArrayConverter : JsonConverter<double[,]>
{
    public override double[,] Read(
        ref Utf8JsonReader reader,
        Type typeToConvert,
        JsonSerializerOptions options)
    {
        // A JSON null deserializes to null here and falls back to an empty jagged array, so it
        // reads as a 0×0 matrix.
        var rows = JsonSerializer.Deserialize<double[][]>(ref reader, options) ?? [];
        if (rows.Length == 0)
        {
            return new double[0, 0];
        }

        // The column count comes from the first row, so [[1,2],[3,4],[5,6]] gives a 3×2 matrix.
        var columns = rows[0].Length;
        var matrix = new double[rows.Length, columns];
        for (var r = 0; r < rows.Length; r++)
        {
            for (var c = 0; c < columns; c++)
            {
                matrix[r, c] = rows[r][c];
            }
        }

        return matrix;
    }

    public override void Write(
        Utf8JsonWriter writer,
        double[,] value,
        JsonSerializerOptions options)
    {
        var rows = value.GetLength(0);
        var columns = value.GetLength(1);
        writer.WriteStartArray();
        for (var r = 0; r < rows; r++)
        {
            writer.WriteStartArray();
            for (var c = 0; c < columns; c++)
            {
                writer.WriteNumberValue(value[r, c]);
            }
            writer.WriteEndArray();
        }
        writer.WriteEndArray();
    }
}
