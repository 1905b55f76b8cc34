namespace Landeno.PhotometrySuite.Core.MathFunctions;

/// <summary>
/// Evenly spaced points on the plane z = 0 from (0, 0) to (xLength, yLength), row by row: the
/// point in column i of row j is Points[j * xCount + i].
/// </summary>
public class CalculationGrid
{
    public CalculationGrid(double xLength, double yLength, int xCount, int yCount)
    {
        double dx = xCount > 1 ? xLength / (xCount - 1) : 0;
        double dy = yCount > 1 ? yLength / (yCount - 1) : 0;
        Points = new Vector3D[xCount * yCount];
        for (int j = 0; j < yCount; j++)
        {
            for (int i = 0; i < xCount; i++)
            {
                Points[j * xCount + i] = new Vector3D(i * dx, j * dy, 0);
            }
        }
    }

    public Vector3D[] Points { get; }
}
