using System;
using System.Collections.Generic;

namespace Landeno.PhotometrySuite.Charts.Abstractions.GfxBase;

/// <summary>
/// A number line from MinLimit to MaxLimit, split into StepCount equal intervals. ScaleParts holds
/// the StepCount+1 tick values.
/// </summary>
public class Axis
{
	private double _maxLimit;

	private double _minLimit;

	private int _stepCount;

	public List<double> ScaleParts { get; } = new List<double>();

	/// <summary> Initializes a new instance of the <see cref="Axis" /> class. </summary>
	/// <param name = "minLimit">The minimum limit.</param>
	/// <param name = "maxLimit">The maximum limit.</param>
	/// <param name = "description">The description.</param>
	/// <param name = "digits">The digits.</param>
	/// <param name = "mode"></param>
	public Axis(double minLimit, double maxLimit, string description, int digits, ScaleMode mode = ScaleMode.Automatic)
	{
		// Mode and step count are set before the limits because every limit or step setter calls
		// RecalculateScale, which reads them.
		Substeps = 1; // default value
		Digits = digits;
		ScaleMode = mode;
		StepCount = 5; // default value
		MinLimit = minLimit;
		MaxLimit = maxLimit;
		Description = description;
	}

	/// <summary> Initializes a new instance of the <see cref="Axis" /> class. </summary>
	/// <param name = "minLimit">The minimum limit.</param>
	/// <param name = "maxLimit">The maximum limit.</param>
	/// <param name = "stepCount">The step count.</param>
	/// <param name = "description">The description.</param>
	/// <param name = "digits">The digits.</param>
	/// <param name = "mode"></param>
	public Axis(double minLimit, double maxLimit, int stepCount, string description, int digits,
		ScaleMode mode = ScaleMode.Automatic)
	{
		Substeps = 1; // default value
		Digits = digits;
		ScaleMode = mode;
		StepCount = stepCount;
		MinLimit = minLimit;
		MaxLimit = maxLimit;
		Description = description;
	}

	/// <summary> Initializes a new instance of the <see cref="Axis" /> class. </summary>
	/// <param name = "minLimit">The minimum limit.</param>
	/// <param name = "maxLimit">The maximum limit.</param>
	/// <param name = "stepCount">The step count.</param>
	/// <param name = "substeps">The substeps.</param>
	/// <param name = "description">The description.</param>
	/// <param name = "digits">The digits.</param>
	/// <param name = "mode"></param>
	public Axis(double minLimit, double maxLimit, int stepCount, int substeps, string description, int digits,
		ScaleMode mode = ScaleMode.Automatic)
	{
		Digits = digits;
		ScaleMode = mode;
		StepCount = stepCount;
		Substeps = substeps;
		MinLimit = minLimit;
		MaxLimit = maxLimit;
		Description = description;
	}

	/// <summary>Gets or sets the minimum limit.</summary>
	/// <value>The minimum limit.</value>
	public double MinLimit
	{
		get { return _minLimit; }
		private set
		{
			// An unchanged value skips recalculation. A limit of 0 therefore triggers nothing,
			// since the field already starts at 0.
			if (_minLimit.Equals(value))
			{
				return;
			}
			_minLimit = value;
			RecalculateScale();
		}
	}

	/// <summary>Gets or sets the maximum limit.</summary>
	/// <value>The maximum limit.</value>
	public double MaxLimit
	{
		get { return _maxLimit; }
		private set
		{
			if (_maxLimit.Equals(value))
			{
				return;
			}
			_maxLimit = value;
			RecalculateScale();
		}
	}

	/// <summary>Gets or sets the step count.</summary>
	/// <value>The step count.</value>
	public int StepCount
	{
		get { return _stepCount; }
		private set
		{
			// Zero steps throws nothing: the interval becomes infinite or NaN and ScaleParts gets
			// one entry. Negative counts leave it empty.
			if (_stepCount == value)
			{
				return;
			}
			_stepCount = value;
			RecalculateScale();
		}
	}

	/// <summary>The substeps between each scaling step.</summary>
	public int Substeps { get; }

	/// <summary>Gets or sets the digits.</summary>
	/// <value>The digits.</value>
	public double Digits { get; }

	/// <summary>Gets the scale mode.</summary>
	/// <value>The scale mode.</value>
	public ScaleMode ScaleMode { get; }

	/// <summary>Gets the description.</summary>
	/// <value>The description.</value>
	public string Description { get; }

	/// <summary> Gets the complete range of the number line. </summary>
	/// <value> The range. </value>
	public double Range { get; private set; }

	/// <summary>Returns a <see cref="System.String" /> that represents this instance.</summary>
	/// <returns>A <see cref="System.String" /> that represents this instance.</returns>
	public override string ToString() => $"{MinLimit} > {MaxLimit}), {Description}";

	/// <summary>
	/// Range is always refreshed. ScaleParts is only rebuilt in automatic mode with MaxLimit ≥
	/// MinLimit, and otherwise keeps its previous ticks. For example, 0..100 with 5 steps gives 0,
	/// 20, 40, 60, 80, 100.
	/// </summary>
	protected void RecalculateScale()
	{
		Range = Math.Abs(MaxLimit - MinLimit);
		if (ScaleMode == ScaleMode.UserDefined)
		{
			return;
		}
		if (_maxLimit < _minLimit)
		{
			return;
		}

		double interval = (MaxLimit - MinLimit) / StepCount;
		ScaleParts.Clear();
		for (int i = 0; i < StepCount + 1; i++)
		{
			ScaleParts.Add(MinLimit + (i * interval));
		}
	}
}
