namespace Landeno.PlugIns.Models;

/// <summary>
/// One catalogue of the plug-in: the search table found for it and the label it is offered under.
/// The catalogue itself (Catalogue.dxb) lies beside the search table.
/// </summary>
public record SearchTableLocationInformation(string SearchTablePath, string DatabaseLabel);
