/*
 * Chart contract: an optional Canvas viewport, plus creation, availability and validation calls.
 */
using Landeno.PhotometrySuite.Charts.Abstractions.GfxBase;

namespace Landeno.PhotometrySuite.Charts.Abstractions.Interfaces;

public interface IChart
{
	IViewport? Canvas { get; set; }

	bool Create();

	bool IsAvailable();

	void ValidateAndThrow();
}
