using System;

namespace GalveDex.GUI
{
  /// <summary>
  /// Which resize handles are shown. Top and Bottom (3) are the vertical ones, Left and Right
  /// (12) the horizontal ones.
  /// </summary>
  [Flags]
  public enum ResizeDirections
  {
    None = 0,
    Top = 1,
    Bottom = 2,
    Left = 4,
    Right = 8,
    All = Top | Bottom | Left | Right
  }
}
