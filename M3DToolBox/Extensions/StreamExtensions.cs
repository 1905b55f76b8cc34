namespace M3DToolBox.Extensions;

public static class StreamExtensions
{
    /// <summary>Reads the stream from its current position to the end.</summary>
    public static byte[] ToArray(this Stream stream)
    {
        using var buffer = new MemoryStream();
        stream.CopyTo(buffer);
        return buffer.ToArray();
    }
}
