namespace Landeno.PhotometrySuite.Core.Models;

/// <summary>
/// Inner spacing of a text box; a TextStyle carries it to the Text it styles.
/// </summary>
public struct Padding
{
}
