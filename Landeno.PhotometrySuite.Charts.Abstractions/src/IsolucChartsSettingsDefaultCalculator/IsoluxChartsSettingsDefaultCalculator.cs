/*
 * Fills the unset fields of an IsoluxChartSettings object in place from photometry data, keeping
 * any value that is already non-zero or defined. Geometry is derived in a fixed order: body shape,
 * light centre height, luminaire position, X/Y length from beam angle and height, grid counts from
 * length, then body lengths. If no thresholds exist yet, illuminance is sampled along one grid
 * row, relative to a luminaire coordinate system. Three distinct non-zero values are sought and
 * stored as thresholds, each with a black, blue or red PathSettings entry.
 */
using System;
using Landeno.PhotometrySuite.Charts.Abstractions.Enums;
using Landeno.PhotometrySuite.Charts.Abstractions.GfxBase;
using Landeno.PhotometrySuite.Charts.Abstractions.Models;
using Landeno.PhotometrySuite.Charts.Abstractions.Settings;
using Landeno.PhotometrySuite.Core.Enums;
using Landeno.PhotometrySuite.Core.Interfaces;
using Landeno.PhotometrySuite.Core.MathFunctions;
using Landeno.PhotometrySuite.Core.Models;

namespace Landeno.PhotometrySuite.Charts.Abstractions.IsolucChartsSettingsDefaultCalculator;

/// <summary> Calculation of default settings for <see cref="IsoluxChartSettings" />. </summary>
public static class IsoluxChartsSettingsDefaultCalculator
{
	/// <summary>Calculates the default settings values.</summary>
	/// <param name = "data"> The data. </param>
	/// <param name = "settings">The settings.</param>
	public static void CalculateDefaultSettingsValues(IPhotometryData data, IsoluxChartSettings settings)
	{
		// Must run first because threshold creation reads XLength, YLength, XCount, YCount,
		// LumPosition and LightCenterHeight, which are set here.
		InitializeDefaultSettings(settings, data);

		// Initiate Illuminance boundary values
		if (settings.IlluminanceThresholdValues.Count == 0)
		{
			// Existing thresholds are kept as they are, and in that case no plane configurations
			// are added either.
			CreateDefaultThresholdValues(settings, data);
		}
	}

	private static void InitializeDefaultSettings(IsoluxChartSettings s, IPhotometryData data)
	{
		double leoWidthInMeter = data.LeoWidth / 1000;
		double leoLengthInMeter = data.LeoLength / 1000;

		// Define body shape
		if (s.BodyShape == BodyShape.Undefined)
		{
			// A positive width gives a rectangle; zero or negative gives a circle.
			s.BodyShape = GetBodyShape(leoWidthInMeter);
		}

		// Define LightCenterHeight
		if (s.LightCenterHeight.IsZero())
		{
			// Set before the X/Y length below, which scales with this height.
			s.LightCenterHeight = GetLightCentreHeight(leoLengthInMeter, leoWidthInMeter, data);
		}

		// Define LumPosition
		if (s.LumPosition == LumPosition.Undefined)
		{
			s.LumPosition = LumPosition.Center;
		}

		// Define X and Y length
		if (s.XLength.IsZero() || s.YLength.IsZero())
		{
			// Both lengths are replaced even if only one of them was zero.
			GetXAndYLength(s.LightCenterHeight, out double xLength, out double yLength, data);
			s.XLength = xLength;
			s.YLength = yLength;
		}

		// Define X and Y axis count
		if (s.XCount == 0 || s.YCount == 0)
		{
			// Both counts come from XLength alone.
			GetXAndYCount(s.XLength, out int xCount, out int yCount);
			s.XCount = xCount;
			s.YCount = yCount;
		}

		// Define X and Y Length of Lamp
		if (s.BodyShape == BodyShape.Circle && s.XLengthBody == 0)
		{
			s.XLengthBody = data.LuminaireLength / 10000.0;
		}
		else if (s.BodyShape == BodyShape.Rectangle)
		{
			if (s.XLengthBody == 0)
			{
				s.XLengthBody = data.LuminaireLength / 10000.0;
			}

			if (s.YLengthBody == 0)
			{
				s.YLengthBody = data.LuminaireWidth / 10000.0;
			}
		}
	}

	private static BodyShape GetBodyShape(double leoWidth)
	{
		return leoWidth > 0 ? BodyShape.Rectangle : BodyShape.Circle;
	}

	private static double GetLightCentreHeight(double leoLength, double leoWidth, IPhotometryData data)
	{
		// With a width, the height is ten times the diagonal: width 0.3 and length 0.4 give
		// sqrt(0.25) = 0.5, so 5.0. Without a width, only the length is used, rounded to two
		// decimals.
		double lightCenterHeight = leoWidth > 0
			? Math.Round(Math.Sqrt((leoWidth * leoWidth) + (leoLength * leoLength)) * 10, 1)
			: Math.Round(data.LeoLength / 1000 * 10, 2);

		// A zero result falls back to a height of 4.
		return lightCenterHeight.IsZero() ? 4 : lightCenterHeight;
	}

	private static void GetXAndYLength(double lightCenterHeight, out double xLength, out double yLength,
		IPhotometryData data)
	{
		CgDirection cgMaxIntensity = data.Calculations.GetCgOfMaxIntensity();
		// The returned success flag is not checked, so beamAngle holds whatever the call wrote to
		// it.
		data.Calculations.TryGetBeamAngleForCPlane(cgMaxIntensity.C, out double beamAngle);
		// A 180° beam would put tan at its 90° pole, so 45° is used instead.
		if (beamAngle.Equals(180.0))
		{
			beamAngle = 45.0;
		}

		// Half-beam footprint: a 60° beam at height 5 gives tan(30°) * 5 ≈ 2.89.
		xLength = Math.Abs(Math.Tan(beamAngle.ToRadian() / 2.0)) * lightCenterHeight;
		if (xLength < data.LuminaireLength / 100.0 || xLength < data.LuminaireWidth / 100.0)
		{
			xLength = data.LuminaireLength > data.LuminaireWidth
				? data.LuminaireLength / 100.0
				: data.LuminaireWidth / 100.0;
		}

		// Lengths of 1 and above are rounded to whole numbers (2.89 becomes 3); smaller lengths
		// keep their decimals.
		xLength = xLength >= 1 ? Math.Round(xLength, 0) : xLength;

		yLength = xLength;
	}

	private static void GetXAndYCount(double xLength, out int xCount, out int yCount)
	{
		xCount = Convert.ToInt32(xLength * 10 + 1);
		// Enforces at least 41 points: xLength 3 gives 31, which is raised to 41, while xLength 5
		// gives 51, which is kept.
		xCount = xCount > 40 ? xCount : 41;

		yCount = xCount;
	}

	private static void CreateDefaultThresholdValues(IsoluxChartSettings settings, IPhotometryData data)
	{
		ILightDistributionCalculator calc = data.Calculations;
		double intensityFactor = calc.GetIntensityFactor();

		CalculationGrid grid = new CalculationGrid(settings.XLength, settings.YLength, settings.XCount,
			settings.YCount);
		MutablePoint2D plotCanvas = new MutablePoint2D(settings.LeftScaleWidth, settings.TopScaleHeight);
		double xFactor = plotCanvas.X / settings.XLength;
		double yFactor = plotCanvas.Y / settings.YLength;
		CoordSys3D leoCoordSys = SetupLeoCoordSys(settings, xFactor, yFactor);

		int lineWidth = 1;

		// A row index times XCount, so basePointer + n addresses the n-th point of that row.
		// YCount 41 gives row 21 and, with XCount 41, index 861; YCount 40 gives row 20.
		int basePointer = settings.YCount % 2 == 1
			? ((settings.YCount - 1) / 2 + 1)
			: (settings.YCount / 2);
		basePointer *= settings.XCount;

		// A quarter of the row, so 41 and 40 both give delta 10.
		int delta = settings.XCount % 2 == 1
			? (settings.XCount - 1) / 4
			: (settings.XCount / 4);

		double illuminance = CalculateIlluminance(basePointer, delta, settings, data, grid, leoCoordSys, calc, intensityFactor);
		// Samples at a quarter and at three quarters of the row.
		double illuminanceAlt = CalculateIlluminance(basePointer, 3 * delta, settings, data, grid, leoCoordSys, calc, intensityFactor);

		if (illuminance.Equals(0) && illuminanceAlt.Equals(0))
		{
			// If both samples are zero, the search steps right from delta for up to XLength/2
			// points; if all are zero, 0 is kept.
			for (int i = 0; i < settings.XLength / 2.0; i++)
			{
				illuminance = CalculateIlluminance(basePointer, delta + i, settings, data, grid, leoCoordSys, calc, intensityFactor);
				if (!illuminance.Equals(0))
				{
					break;
				}
			}
		}
		else if (illuminance < illuminanceAlt)
		{
			illuminance = illuminanceAlt;
			// Shifts the base so that later offsets are measured from the 3 * delta point; with
			// delta 10 the base moves 20 points.
			basePointer += 2 * delta;
		}

		settings.IlluminanceThresholdValues.Add(illuminance);

		// Half of delta, rounded down: 10 and 11 both give 5.
		int offset = delta % 2 == 1
			? (delta - 1) / 2
			: (delta / 2);

		illuminance = CalculateIlluminance(basePointer, offset, settings, data, grid, leoCoordSys, calc, intensityFactor);
		// A zero or repeated second value starts a forward scan from offset + 1 up to XCount - 1;
		// if no distinct value turns up, the last sample is stored.
		if (illuminance.Equals(0) || illuminance.Equals(settings.IlluminanceThresholdValues[0]))
		{
			offset++;
			for (int i = offset; i < settings.XCount; i++)
			{
				illuminance = CalculateIlluminance(basePointer, i, settings, data, grid, leoCoordSys, calc, intensityFactor);
				if (!illuminance.Equals(0) && !illuminance.Equals(settings.IlluminanceThresholdValues[0]))
				{
					break;
				}
			}
		}

		settings.IlluminanceThresholdValues.Add(illuminance);

		offset = delta % 2 == 1
			? (delta - 1) / 2
			: (delta / 2);

		// The third value is sampled at delta + offset (15 for delta 10). On a repeat or zero, the
		// scan runs backward from offset - 1 down to 1.
		illuminance = CalculateIlluminance(basePointer, delta + offset, settings, data, grid, leoCoordSys, calc, intensityFactor);
		if (illuminance.Equals(0) || illuminance.Equals(settings.IlluminanceThresholdValues[0]) ||
		    illuminance.Equals(settings.IlluminanceThresholdValues[1]))
		{
			offset--;
			for (int i = offset; i > 0; i--)
			{
				illuminance = CalculateIlluminance(basePointer, i, settings, data, grid, leoCoordSys, calc, intensityFactor);
				if (!illuminance.Equals(0) && !illuminance.Equals(settings.IlluminanceThresholdValues[0]) &&
				    !illuminance.Equals(settings.IlluminanceThresholdValues[1]))
				{
					break;
				}
			}
		}

		settings.IlluminanceThresholdValues.Add(illuminance);

		// Reads thresholds 0 to 2, so all three must have been added above.
		CreatePlaneConfigurations(settings, lineWidth);
	}

	private static CoordSys3D SetupLeoCoordSys(IsoluxChartSettings settings, double xFactor, double yFactor)
	{
		Vector3D leoPosition = Vector3D.Zero;
		Vector3D leoRotation = new Vector3D(-90, 1, 0);
		Vector3D leoAxis = new Vector3D(0, 0, -1);

		// Z is the light centre height in every listed case; any other LumPosition leaves the
		// luminaire at the origin.
		switch (settings.LumPosition)
		{
			case LumPosition.Center:
				leoPosition.X = settings.XLength / 2;
				leoPosition.Y = settings.YLength / 2;
				leoPosition.Z = settings.LightCenterHeight;
				break;
			case LumPosition.Bottom:
				leoPosition.X = settings.XLength / 2;
				// Edge positions step in by 1 / yFactor or 2 / yFactor, i.e. YLength /
				// TopScaleHeight (or XLength / LeftScaleWidth) once or twice.
				leoPosition.Y = settings.YLength - (1 / yFactor);
				leoPosition.Z = settings.LightCenterHeight;
				break;
			case LumPosition.Top:
				leoPosition.X = settings.XLength / 2;
				leoPosition.Y = 2 / yFactor;
				leoPosition.Z = settings.LightCenterHeight;
				break;
			case LumPosition.Left:
				leoPosition.X = 2 / xFactor;
				leoPosition.Y = settings.YLength / 2;
				leoPosition.Z = settings.LightCenterHeight;
				break;
			case LumPosition.Right:
				leoPosition.X = settings.XLength - (2 / xFactor);
				leoPosition.Y = settings.YLength / 2;
				leoPosition.Z = settings.LightCenterHeight;
				break;
		}

		return new CoordSys3D(leoPosition, leoRotation, leoRotation % leoAxis, leoAxis);
	}

	private static void CreatePlaneConfigurations(IsoluxChartSettings settings, int lineWidth)
	{
		// The threshold illuminance is passed in the first argument; each path has width 1, a
		// transparent fill, a 1/1 dash and a solid line.
		settings.PlaneConfiguration.Add(new PathSettings(settings.IlluminanceThresholdValues[0], lineWidth,
			LandenoColors.Black, LandenoColors.Transparent, new DashStyle(1, 1), LineType.Solid));
		settings.PlaneConfiguration.Add(new PathSettings(settings.IlluminanceThresholdValues[1], lineWidth,
			LandenoColors.Blue, LandenoColors.Transparent, new DashStyle(1, 1), LineType.Solid));
		settings.PlaneConfiguration.Add(new PathSettings(settings.IlluminanceThresholdValues[2], lineWidth,
			LandenoColors.Red, LandenoColors.Transparent, new DashStyle(1, 1), LineType.Solid));
	}

	private static double CalculateIlluminance(int pointer, int delta, IsoluxChartSettings settings, IPhotometryData data,
		CalculationGrid grid, CoordSys3D leoCoordSys, ILightDistributionCalculator lightDistribution, double intensityFactor)
	{
		Vector3D vector = leoCoordSys.Origin - grid.Points[pointer + delta];
		double vectorLength = vector.GetLength();
		Vector3D normVector = Vector3D.Normalize(vector);
		// The vector product with the Z axis yields a scalar, used as the cosine of incidence.
		double cosinus = (normVector * Vector3D.ZAxis) / normVector.GetLength();
		double intensity = CalculateIntensityValue(normVector, lightDistribution, leoCoordSys);

		// Inverse square law with cosine: intensity times factor 1000 at distance 2 with cosine 1
		// gives 250.0. Rounding to one decimal turns very small values into exactly 0, which the
		// zero checks depend on.
		return Math.Round(intensity * intensityFactor * cosinus / (vectorLength * vectorLength), 1);
	}

	private static double CalculateIntensityValue(Vector3D normalizedDirection, ILightDistributionCalculator calc,
		CoordSys3D leoCoordSys, bool considerRotation = true)
	{
		Vector3D dirInMyCoordSys = normalizedDirection;
		if (considerRotation)
		{
			dirInMyCoordSys = leoCoordSys.TransformIntoMyCoordSys(normalizedDirection);
		}

		double cPlane;
		// Atan2 returns (-π, π], and negatives occur only for Y < 0; adding 2π moves the C-plane
		// into [0, 2π).
		if (dirInMyCoordSys.Y < 0)
		{
			cPlane = Math.Atan2(dirInMyCoordSys.Y, dirInMyCoordSys.X);
			while (cPlane < 0)
			{
				cPlane += 2 * Math.PI;
			}
		}
		else
		{
			cPlane = Math.Atan2(dirInMyCoordSys.Y, dirInMyCoordSys.X);
		}

		// Acos is only defined on [-1, 1], so a Z outside that range is passed through ClampZ
		// first.
		if (dirInMyCoordSys.Z < -1 || dirInMyCoordSys.Z > 1)
		{
			ClampZ(ref dirInMyCoordSys);
		}

		// Straight down (Z = -1) gives gamma 0°, and a horizontal direction gives 90°.
		double gamma = Math.Acos(-dirInMyCoordSys.Z);
		return calc.GetIntensity(InterpolationType.Linear, cPlane.ToDegree(), gamma.ToDegree());
	}

	private static void ClampZ(ref Vector3D v)
	{
		if (v.Z > 1)
		{
			v.Z = 1;
		}

		if (v.Z < 1)
		{
			v.Z = -1;
		}
	}
}
