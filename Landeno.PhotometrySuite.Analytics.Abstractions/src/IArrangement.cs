/*
 * Contract for a luminaire layout. It exposes luminaire dimensions, suspension, origin, current
 * and maximum counts, and a replaceable position list, and it offers moves and a height query.
 * GetLeoHeight works from either photometry data or FluxCodeLeo values and returns a FluentResults
 * Result, so it can report an error instead of a number.
 */
using Landeno.PhotometrySuite.Core.Interfaces;
using Landeno.PhotometrySuite.Core.Calculation;
using Landeno.PhotometrySuite.Core.MathFunctions;
using FluentResults;

namespace Landeno.PhotometrySuite.Analytics.Abstractions;

public interface IArrangement
{
    double LuminaireLength { get; }

    double LuminaireWidth { get; }

    double LuminaireHeight { get; }

    double LuminaireArea { get; }

    double Suspension { get; }

    Point3D Origin { get; }

    int LuminaireCount { get; }

    int MaxLuminaireCount { get; }

    List<ProductPosition> LuminairePositions { get; set; }

    void Move(Point3D roomOrigin);

    void SetLeoHeight(double height);

    Result<double> GetLeoHeight(double roomHeight, IList<IPhotometryData> lds);

    Result<double> GetLeoHeight(double roomHeight, IList<FluxCodeLeo> fcLeos);

    int CalculatePositions(int countOfLuminaires, bool isArrangementGiven);

    void MoveLuminairePositions(Vector3D transition);
}
