/*
 * Contract for tracing iso-illuminance lines over a CalculationGrid with a ThresholdIlluminance.
 */
using System.Collections.Generic;
using Landeno.PhotometrySuite.Charts.Abstractions.Enums;
using Landeno.PhotometrySuite.Core.MathFunctions;
using Landeno.PhotometrySuite.Core.Models;

namespace Landeno.PhotometrySuite.Charts.Abstractions.Interfaces;

public interface IMarchingSquares
{
  bool[] BinaryGridValues { get; }

  double ThresholdIlluminance { get; set; }

  CalculationGrid CalculationGrid { get; set; }
  
  /// <summary>
  /// Returns one Vector3D array per line element for the given isolux level.
  /// </summary>
  List<Vector3D[]> CalculateLineElements(double isolux);

  Vector3D[] CalculateLineElement(int isoContour, Vector3D[] dataPointsOfSquare);

  double LinearInterpolation(double coordinate1, double coordinate2, double illuminance1, double illuminance2);

  /// <summary>
  /// Maps a combination of Vertex flags to the contour index that CalculateLineElement takes.
  /// </summary>
  int GetIsoContour(Vertex vertex);
}
