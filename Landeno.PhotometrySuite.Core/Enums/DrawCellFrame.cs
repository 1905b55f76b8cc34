namespace Landeno.PhotometrySuite.Core.Enums;

/// <summary>Which edges of a table cell are drawn; edges combine with |.</summary>
[Flags]
public enum DrawCellFrame
{
    None = 0,
    Left = 1,
    Top = 2,
    RightBottom = 4,
    All = Left | Top | RightBottom,
}
