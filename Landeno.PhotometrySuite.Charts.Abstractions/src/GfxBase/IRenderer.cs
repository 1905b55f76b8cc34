/*
 * Contract for writing a chart to a stream, a byte array or a file. Each target has a Try form
 * that returns a bool, with the out byte array possibly null, beside a plain form; file saving
 * takes a flag about overriding an existing file.
 */
using System.IO;
using Landeno.PhotometrySuite.Charts.Abstractions.Interfaces;
using Landeno.PhotometrySuite.Core.Interfaces;

namespace Landeno.PhotometrySuite.Charts.Abstractions.GfxBase;

public interface IRenderer
{
	bool TrySaveToStream(IChart chart, Stream stream);

	bool TrySaveToByteArray(IChart chart, out byte[]? byteArray);

	bool TrySaveToFile(IChart chart, string filepath, bool overrideFile);
	
	void SaveToStream(IChart chart, Stream stream);
	
	byte[] SaveToByteArray(IChart chart);
	
	void SaveToFile(IChart chart, string filepath, bool overrideFile);
}
