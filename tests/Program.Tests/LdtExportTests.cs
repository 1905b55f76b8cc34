/*
 * Round-trips photometry files through LdtExport: each sample, LDT or IES, is parsed, written out
 * as LDT bytes and parsed again, and the two parsed models are compared. Model and Leo pack the
 * compared fields into tuples, so one Assert.Equal covers them and a mismatch shows both sides.
 * The rotational sample also runs with conversion to absolute photometry.
 */
using System.Text;
using Landeno.PhotometrySuite.Core.Interfaces;
using Landeno.PhotometrySuite.Core.Enums;
using Landeno.PhotometrySuite.Export;
using Landeno.PhotometrySuite.Import.Parser;

namespace Program.Tests;

public class LdtExportTests
{
    [Theory]
    [InlineData("symmetric.ldt", false)]
    [InlineData("rotational.ldt", false)]
    [InlineData("rotational.ldt", true)]
    [InlineData("quadrant.ies", false)]
    public void Ldt_written_from_a_photometry_reads_back_equal(string file, bool convertToAbsolute)
    {
        var data = new PhotometryParser(LorReturnMode.ReturnAny).Parse(
            new MemoryStream(File.ReadAllBytes(Path.Combine(AppContext.BaseDirectory, "data", "photometry", file))), convertToAbsolute, 0.05);

        // Encoding.Default is UTF-8 on .NET Core.
        var bytes = new LdtExport().ExportAsByteArray(data, Encoding.Default);
        var back = new PhotometryParser(LorReturnMode.ReturnAny).Parse(new MemoryStream(bytes), false, 0.05);

        Assert.Equal(Model(data), Model(back));
        Assert.Equal(Leo(data.ReadModel.Leos[0]), Leo(back.ReadModel.Leos[0]));
        Assert.Equal(data.ReadModel.Leos[0].IValues, back.ReadModel.Leos[0].IValues);
        Assert.Equal(data.ReadModel.DirectRatios, back.ReadModel.DirectRatios);
        Assert.Equal(data.ReadModel.Equipments.Select(e => (e.Count, e.LampName, e.LuminousFlux, e.CCT, e.CRI, e.ConnectedLoad)),
            back.ReadModel.Equipments.Select(e => (e.Count, e.LampName, e.LuminousFlux, e.CCT, e.CRI, e.ConnectedLoad)));
        // The light output ratio must match to 12 decimals, the integrated flux sum to 9.
        Assert.Equal(data.Calculations.GetLightOutputRatio(), back.Calculations.GetLightOutputRatio(), 12);
        Assert.Equal(data.Calculations.IntegratedFluxes.Sum, back.Calculations.IntegratedFluxes.Sum, 9);
    }

    private static object Model(IPhotometryData d)
    {
        var m = d.ReadModel;
        return (m.Manufacturer, m.ProductName, m.ProductNumber, m.Metadata.ReportNumber, m.Metadata.Filename, m.Metadata.Tilt,
            m.Length, m.Width, m.Height, m.Geometry);
    }

    private static object Leo(ILightEmittingObjectImmutable l) =>
        (l.Length, l.Width, l.HeightC0, l.HeightC90, l.HeightC180, l.HeightC270, l.LdtSymmetry, l.IsAbsolutePhotometry,
            l.Photometry.ConversionFactor, string.Join(" ", l.CAngles), string.Join(" ", l.GAngles), l.CIncrement, l.GIncrement);
}
