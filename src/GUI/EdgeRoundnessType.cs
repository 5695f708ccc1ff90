namespace GalveDex.GUI
{
  /// <summary>
  /// Which edges of a rectangle path get rounded corners.
  /// </summary>
  public enum EdgeRoundnessType
  {
    None,
    Top,
    Bottom,
    Left,
    Right,
    All
  }
}
