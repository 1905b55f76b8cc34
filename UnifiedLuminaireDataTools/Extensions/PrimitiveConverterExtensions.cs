using System.Globalization;

namespace UnifiedLuminaireDataTools.Extensions;

public static class PrimitiveConverterExtensions
{
    public static double ToDegree(this double radian) => radian * 180.0 / Math.PI;

    public static double[] CreateCopy(this double[] values) => (double[])values.Clone();

    /// <summary>The shortest invariant text that reads back as the same value.</summary>
    public static string ToString(double value) => value.ToString(CultureInfo.InvariantCulture);

    public static string[] ToString(double[] values) => Array.ConvertAll(values, x => ToString(x));
}

public static class Crc32
{
    /// <summary>CRC-32 (IEEE 802.3) of the text's UTF-8 bytes.</summary>
    public static uint CreateCrc32(string text) => System.IO.Hashing.Crc32.HashToUInt32(System.Text.Encoding.UTF8.GetBytes(text));
}
