/*
 * Selects the data table format that ILuminanceChart.Create receives; Xlsx is its only member,
 * with value zero.
 */
using System;

namespace Landeno.PhotometrySuite.Charts.Abstractions.Enums;

[Flags]
public enum DataTableFormat
{
    Xlsx,
}
