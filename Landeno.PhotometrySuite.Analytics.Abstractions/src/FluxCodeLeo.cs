/*
 * Pairs a box size and a flux with a FluxCode, in the form IArrangement.GetLeoHeight accepts.
 * ToString gives, for example, "1.20 x 0.30 x 0.10 > 3500 lm > 25 50 75 80 100".
 */
using System.Diagnostics;

namespace Landeno.PhotometrySuite.Analytics.Abstractions;

[DebuggerStepThrough]
public struct FluxCodeLeo(double length, double width, double height, double flux, FluxCode code)
{
    public double Length { get; } = length;

    public double Width { get; } = width;

    public double Height { get; } = height;

    public double Flux { get; } = flux;

    public FluxCode FluxCode { get; } = code;

    public override string ToString()
    {
        return $"{Length:f2} x {Width:f2} x {Height:f2} > {Flux:f0} lm > {FluxCode}";
    }
}
