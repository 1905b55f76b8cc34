/*
 * Converts glare observer data to and from XML. ToXml writes an ObserverData element holding a
 * GlareRatingCalcResult child (Directions, GlareRatingValues, MaxValueIndex), then CriticalValue,
 * MinValue, Position as Left/Top, and IsValid. CreateFromXml reads the same element names back
 * through the private FromXml. The explicit XElement casts throw when an expected child is
 * missing.
 */
using System.Collections.Generic;
using System.Xml.Linq;
using Landeno.PhotometrySuite.Charts.Abstractions.GfxBase;

namespace Landeno.PhotometrySuite.Charts.Abstractions.Models;

/// <summary> Container for glare rating calculation informations which are shown in isolux charts. </summary>
public class GlareRatingObserverData
{
	public GlareRatingCalcResult GlareRatingCalcResult { get; set; }

	public double CriticalValue { get; set; }

	public double MinValue { get; set; }

	public MutablePoint2D Position { get; set; }

	/// <summary> State whether the parameters needed for calculation are valid or not </summary>
	public bool IsValid { get; set; }

	public static GlareRatingObserverData CreateFromXml(XElement elem)
	{
		GlareRatingObserverData data = new GlareRatingObserverData();
		data.FromXml(elem);
		return data;
	}

	private void FromXml(XElement elem)
	{
		// The child name must match the one GlareRatingCalcResultToXml writes.
		GlareRatingCalcResult = GlareRatingCalcResultFromXml(elem.Element("GlareRatingCalcResult"));

		CriticalValue = (double)elem.Element("CriticalValue");

		MinValue = (double)elem.Element("MinValue");
		Position = PointFromXml(elem.Element("Position"));
		IsValid = (bool)elem.Element("IsValid");
	}

	/// <summary>
	///   Serialize GlareRatingObserverData into XML element
	/// </summary>
	public XElement ToXml()
	{
		XElement xmlData = new XElement("ObserverData");

		xmlData.Add(GlareRatingCalcResultToXml(GlareRatingCalcResult));

		xmlData.Add(new XElement("CriticalValue", CriticalValue));
		xmlData.Add(new XElement("MinValue", MinValue));
		xmlData.Add(PointToXml("Position", Position));
		xmlData.Add(new XElement("IsValid", IsValid));

		return xmlData;
	}

	private static XElement PointToXml(string name, MutablePoint2D point)
	{
		XElement xmlPoint = new XElement(name);
		xmlPoint.Add(new XElement("Left", point.X));
		xmlPoint.Add(new XElement("Top", point.Y));

		return xmlPoint;
	}

	private static MutablePoint2D PointFromXml(XElement elem)
	{
		// Left/Top is read first, with X/Y as a fallback; both are cast to int.
		return new MutablePoint2D(
			(int)(elem.Element("Left") ?? elem.Element("X")),
			(int)(elem.Element("Top") ?? elem.Element("Y")));
	}

	/// <summary>
	///   Serialize GlareRatingValue into XML element
	/// </summary>
	private static XElement GlareRatingCalcResultToXml(GlareRatingCalcResult glareRatingCalcResult)
	{
		XElement glareRatingCalcResultElem = new XElement("GlareRatingCalcResult");

		XElement xListDirections = new XElement("Directions");

		// Each list item gets its own element, so list order is preserved in the XML.
		foreach (double direction in glareRatingCalcResult.Directions)
		{
			xListDirections.Add(new XElement("Direction", direction));
		}

		XElement xListGlareRatingValues = new XElement("GlareRatingValues");

		foreach (double glareRating in glareRatingCalcResult.GlareRatingValues)
		{
			xListGlareRatingValues.Add(new XElement("GlareRatingValue", glareRating));
		}

		glareRatingCalcResultElem.Add(xListDirections);
		glareRatingCalcResultElem.Add(xListGlareRatingValues);
		// MaxValueIndex is stored as is and is not checked against the list lengths.
		glareRatingCalcResultElem.Add(new XElement("MaxValueIndex", glareRatingCalcResult.MaxValueIndex));

		return glareRatingCalcResultElem;
	}

	private GlareRatingCalcResult GlareRatingCalcResultFromXml(XElement elem)
	{
		List<double> directionList = new List<double>();
		List<double> glareRatingList = new List<double>();
		XElement directions = elem.Element("Directions");
		XElement glareRatingValues = elem.Element("GlareRatingValues");

		// Throws if either list element is missing, since the null element is dereferenced.
		foreach (XElement directionElement in directions.Elements("Direction"))
		{
			directionList.Add((double)directionElement);
		}

		foreach (XElement glareRatingValue in glareRatingValues.Elements("GlareRatingValue"))
		{
			glareRatingList.Add((double)glareRatingValue);
		}

		int maxValueIndex = (int)elem.Element("MaxValueIndex");
		// The constructor takes values first and directions second, the reverse of the order in
		// which they are written.
		return new GlareRatingCalcResult(glareRatingList, directionList, maxValueIndex);
	}
}
