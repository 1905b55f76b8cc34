/*
 * Settable inputs for a field layout. Note that the rotation names differ from IFieldArrangement
 * (FieldRotationInDegree, LumRotationInDegree).
 */
using Landeno.PhotometrySuite.Core.MathFunctions;

namespace Landeno.PhotometrySuite.Analytics.Abstractions;

public interface IFieldArrangementParams
{
    double Length { get; set; }

    double Width { get; set; }

    double LumLength { get; set; }

    double LumWidth { get; set; }

    double LumHeight { get; set; }

    double Suspension { get; set; }

    double FieldRotationInDegree { get; set; }

    double LumRotationInDegree { get; set; }

    Point3D Origin { get; set; }

    int MaxCountOfLuminaires { get; set; }
}
