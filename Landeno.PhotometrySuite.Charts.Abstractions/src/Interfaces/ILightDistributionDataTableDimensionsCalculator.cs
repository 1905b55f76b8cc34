using System;
using Landeno.PhotometrySuite.Charts.Abstractions.Settings;
using Landeno.PhotometrySuite.Core.Interfaces;

namespace Landeno.PhotometrySuite.Charts.Abstractions.Interfaces;

/// <summary>
/// Returns nothing, so results reach the caller only through the objects passed in. The angle
/// arrays are not listed among the arguments that throw on null.
/// </summary>
public interface ILightDistributionDataTableDimensionsCalculator
{
	/// <summary>
	/// Calculate the missing dimensions for the LightDistributionDataTable.
	/// </summary>
	/// <param name="settings"></param>
	/// <param name="photometryData"></param>
	/// <param name="valueTable"></param>
	/// <param name="cAngles"></param>
	/// <param name="gAngles"></param>
	/// <exception cref="ArgumentNullException">when settings, photometryData, valueTable are null</exception>
	public void CalculateMissingDimensions(LightDistributionDataTableSettings settings, IPhotometryData photometryData, IValueTable valueTable, double[] cAngles,
		double[] gAngles);

}
