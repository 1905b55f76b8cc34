/*
 * Console commands for two analytics calculations: turning five zonal fluxes and a total flux into
 * a CIE flux code and back again, and reading a light maintenance factor from table rows given on
 * the command line.
 */
using System.Globalization;
using Landeno.PhotometrySuite.Analytics.Abstractions;

static class AnalyticsCommands
{
    /// <summary>
    /// Invariant culture makes '0.8' parse the same way on every system locale.
    /// </summary>
    private static double D(string s) => double.Parse(s, CultureInfo.InvariantCulture);

    [Command("fluxcode", "<fc1> <fc2> <fc3> <fc4> <fc> <flux> [absolute]  (zonal fluxes in lm)")]
    static void FluxCode(string[] args)
    {
        var fluxes = new CieFluxes { Fc1 = D(args[0]), Fc2 = D(args[1]), Fc3 = D(args[2]), Fc4 = D(args[3]), Fc = D(args[4]) };
        var code = fluxes.GetFluxCode(D(args[5]), args.Length > 6 && args[6] == "absolute");
        Console.WriteLine($"zonal fluxes: {fluxes}");
        Console.WriteLine($"CIE code:     {CieFluxCodes.LuminaireClassificationSystem.GetCieCode(code)}");
        Console.WriteLine($"light type:   '{CieFluxCodes.LightType.GetLightType(code)}'");
        Console.WriteLine($"back in lm (1000 lm, MF 0.8): {CieFluxes.GetFromFluxCode(code, 1000, 0.8)}");
    }

    [Command("lmf", "<interval> <column> <interval:value,value...>...  (maintenance-factor table rows)")]
    static void Lmf(string[] args)
    {
        // Each row argument such as '2000:0.95,0.9' splits at the colon into an interval and
        // comma-separated values; a row without a colon makes p[1] throw.
        var table = args[2..].Select(row => row.Split(':'))
            .Select(p => new LmfTableRow(D(p[0]), p[1].Split(',').Select(D).ToArray())).ToList();
        Console.WriteLine($"LMF at {args[0]}: {table.GetLmf(D(args[0]), int.Parse(args[1]))}");
    }
}
