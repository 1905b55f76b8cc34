/*
 * Declares the ProductPosition class, which has no members of its own.
 */
namespace Landeno.PhotometrySuite.Core.Calculation;

public class ProductPosition
{
}
