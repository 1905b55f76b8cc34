/*
 * Flags for one square: each named value sits four bits apart (1, 16, 256, 4096), so combinations
 * OR into distinct values.
 */
using System;

namespace Landeno.PhotometrySuite.Charts.Abstractions.Enums;

[Flags]
public enum Vertex
{
  No = 0b_0000_0000,
  AL = 0b_0000_0001,
  AR = 0b_0001_0000,
  BL = 0b_0001_0000_0000,
  BR = 0b_0001_0000_0000_0000,
  
}
