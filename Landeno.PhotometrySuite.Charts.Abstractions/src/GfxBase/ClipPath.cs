namespace Landeno.PhotometrySuite.Charts.Abstractions.GfxBase;

/// <summary>
///   Clipping path for defining a new coordinate system used by the shapes which utilize
///   indirections of this type. Typical ase case are Canonical Groups.
/// </summary>
public sealed class ClipPath : INonDrawable
{
	/// <summary> Initializes a new instance of the <see cref="ClipPath" />. </summary>
	/// <param name = "id">The id.</param>
	/// <param name = "shape">The shape.</param>
	public ClipPath(string id, INonDrawable shape)
	{
		// Both values are stored without checks and may be null.
		Id = id;
		Shape = shape;
	}

	public string Id { get; set; }

	public INonDrawable Shape { get; set; }

	/// <summary> Creates the translation, rotation or scaling matrix. </summary>
	public object Transform() => null;
}
