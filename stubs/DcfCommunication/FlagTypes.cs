// Stand-in for Landeno.Communication.Net.FlagTypes, the host program RalneRen's names of the feature
// flags a manufacturer can hold in DCF (the texts of the "Flag" parts of a feature reply).
namespace Landeno.Communication.Net.FlagTypes;

public static class FlagTypes
{
    /// <summary>The manufacturer's luminaires may be saved to a file.</summary>
    public const string SaveLuminaire = "SaveLuminaire";

    /// <summary>The manufacturer's luminaires may be offered as ULD.</summary>
    public const string OfferULD = "OfferULD";
}
