/*
 * Output graphic formats as powers of two, so they combine; Svg | Png gives 6.
 */
using System;

namespace Landeno.PhotometrySuite.Charts.Abstractions.GfxBase;

[Flags]
public enum GfxFormat
{
	Bmp = 1,
	Svg = 2,
	Png = 4,
	Xaml = 8,
	Jpeg = 16,
	Eps = 32,
}   
