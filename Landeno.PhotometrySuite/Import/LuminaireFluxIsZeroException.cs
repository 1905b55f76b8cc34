namespace Landeno.PhotometrySuite.Import;

/// <summary>
/// The luminaire flux integrated from a photometry is zero (thrown inside a ParserException).
/// </summary>
public class LuminaireFluxIsZeroException() : Exception("The luminaire flux integrated from the light distribution is zero.");
