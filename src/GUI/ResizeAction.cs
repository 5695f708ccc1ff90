using System;

namespace GalveDex.GUI
{
  /// <summary>
  /// The edge or corner being dragged. Corners are the union of their two edges, so a test such
  /// as (action &amp; Left) == Left holds for TopLeft and BottomLeft as well.
  /// </summary>
  [Flags]
  public enum ResizeAction
  {
    None = 0,
    Top = 1,
    Bottom = 2,
    Left = 4,
    Right = 8,
    TopLeft = Top | Left,
    TopRight = Top | Right,
    BottomLeft = Bottom | Left,
    BottomRight = Bottom | Right
  }
}
