using System.Globalization;
using System.Text;
using Landeno.PhotometrySuite.Core.Interfaces;
using Landeno.PhotometrySuite.Core.Models;
using Landeno.PhotometrySuite.Import.Parser;

namespace Landeno.PhotometrySuite.Export;

/// <summary>
/// Writes a photometry's model and first light-emitting object as an Eulumdat (LDT) file, the
/// layout PhotometryParser reads: values as stored (with the conversion factor beside them), the
/// C planes the symmetry needs, a negative lamp count for absolute photometry.
/// </summary>
public class LdtExport
{
    public byte[] ExportAsByteArray(IPhotometryData data, Encoding encoding)
    {
        var model = data.ReadModel;
        var leo = model.Leos[0];
        var light = leo.Photometry;
        var fluxes = data.Calculations.IntegratedFluxes;
        int nc = light.CAngles.Length, ng = light.GAngles.Length;
        var lines = new List<string>();
        void Add(params object[] values) => lines.AddRange(values.Select(v => Convert.ToString(v, CultureInfo.InvariantCulture) ?? ""));

        Add(model.Manufacturer, (int)model.Geometry, (int)light.Symmetry, nc, light.CIncrement, ng, light.GIncrement);
        Add(model.Metadata.ReportNumber, model.ProductName, model.ProductNumber, model.Metadata.Filename, "");
        Add(model.Length, model.Width, model.Height, leo.Length, leo.Width, leo.HeightC0, leo.HeightC90, leo.HeightC180, leo.HeightC270);
        Add(100 * fluxes.GetDownwardPercentage(), 100 * data.Calculations.GetLightOutputRatio(), light.ConversionFactor, model.Metadata.Tilt);

        // Without equipment one lamp set carries the distribution's flux, so that relative values keep their reference.
        var sets = model.Equipments.Count > 0 ? model.Equipments : [new Equipment(1, "", light.Flux, "", "", 0)];
        Add(sets.Count);
        // Each field holds one line per set.
        Func<IEquipmentImmutable, object>[] fields =
            [e => light.IsAbsolute ? -Math.Abs(e.Count) : e.Count, e => e.LampName, e => e.LuminousFlux, e => e.CCT, e => e.CRI, e => e.ConnectedLoad];
        foreach (var field in fields)
            Add(sets.Select(field).ToArray());
        Add(Enumerable.Range(0, 10).Select(k => (object)(k < model.DirectRatios.Length ? model.DirectRatios[k] : 0)).ToArray());
        Add(light.CAngles.Cast<object>().ToArray());
        Add(light.GAngles.Cast<object>().ToArray());

        var (first, last) = PhotometryParser.GivenPlanes(light.Symmetry, nc);
        for (var m = first - 1; m < last; m++)
            Add(light.IValues.Skip(m % nc * ng).Take(ng).Cast<object>().ToArray());

        return encoding.GetBytes(string.Join("\r\n", lines) + "\r\n");
    }
}
