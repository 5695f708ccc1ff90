namespace GalveDex.GUI
{
  /// <summary>
  /// Whether a rectangle path is filled or only outlined; a fill path is grown by one pixel.
  /// </summary>
  public enum RectangleUsageType
  {
    Fill,
    Draw
  }
}
