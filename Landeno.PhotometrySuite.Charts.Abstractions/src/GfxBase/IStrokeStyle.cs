/*
 * Stroke settings shared by stroke styles: line width, stroke colour and dash pattern.
 */
using Landeno.PhotometrySuite.Core.Models;

namespace Landeno.PhotometrySuite.Charts.Abstractions.GfxBase
{
    public interface IStrokeStyle : INonDrawable
    {
        double Width { get; set; }

        LandenoColor StrokeColor { get; set; }

        DashArray  DashArray { get; set; }
    }
}
