namespace Landeno.PhotometrySuite.Analytics.Abstractions;

public interface IUgrTableResults
{
    double ReferenceFlux { get; }

    /// <summary>
    /// Each view direction maps to its own array of values.
    /// </summary>
    IDictionary<ViewDirection, double[]> UgrValues { get; }

    /// <summary>
    /// Variation between 250 lx and 400 lx (e.g. -0.1, +0.4)
    /// </summary>
    IDictionary<ViewDirection, double[]> Variations { get; }

    /// <summary>
    /// Alignment of the calculation values to the standard table
    /// </summary>
    IDictionary<ViewDirection, int> StdTableIndicies { get; }

    /// <summary>
    /// One correction value per view direction, formatted by GetCorrectionSummandAsString.
    /// </summary>
    IDictionary<ViewDirection, double> CorrectionSummands { get; }

    /// <summary>
    /// StdTableIndicies to string
    /// </summary>
    /// <param name="direction"></param>
    /// <returns></returns>
    string GetStdTableValueAsString(ViewDirection direction);

    /// <summary>
    /// CorrectionSummands to string
    /// </summary>
    /// <param name="direction"></param>
    /// <returns></returns>
    string GetCorrectionSummandAsString(ViewDirection direction);

    /// <summary>
    /// Represents the deviation from the reference value of the luminous flux of 1,000 lm (m-2, lx)
    /// </summary>
    /// <param name="direction"></param>
    /// <param name="idx"></param>
    /// <returns></returns>
    string GetCorrectionSummandsForVariationsAsString(ViewDirection direction, int idx);

    /// <summary>
    /// Returns the two correction values for a luminaire distance through out parameters.
    /// </summary>
    void GetCorrectionSummandsForVariations(ViewDirection direction, LuminaireDistance distance, out double leftValue, out double rightValue);

    /// <summary>
    /// Looks up a single value by reflection set, room size and view direction.
    /// </summary>
    double GetUgrValue(Reflection reflections, RoomSizeX roomSizeX, RoomSizeY roomSizeY, ViewDirection viewDirection);
}
