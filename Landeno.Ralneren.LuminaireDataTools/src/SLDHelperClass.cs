/*
 * Adds nothing; exposes SLDHelper's members under a Class-suffixed type name.
 */
namespace Landeno.Ralneren.LuminaireDataTools
{
    public class SLDHelperClass : SLDHelper
    {
    }
}
