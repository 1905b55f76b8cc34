/*
 * Adds nothing; exposes PlugInHelper's members under a Class-suffixed type name.
 */
namespace Landeno.Ralneren.LuminaireDataTools
{
    public class PlugInHelperClass : PlugInHelper
    {
    }
}
