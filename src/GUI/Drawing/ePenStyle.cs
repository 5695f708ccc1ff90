namespace GalveDex.GUI.Drawing
{
	/// <summary>
	/// Line pattern of a pen. Stored in XML by number, so the numbers must not change.
	/// WhiteDashed and BlackDashed draw the dashes over a solid white or black line.
	/// </summary>
	public enum ePenStyle
	{
		Solid = 0,
		Dashed = 1,
		Dotted = 2,
		DashDot = 3,
		LongDash = 4,
		WhiteDashed = 5,
		BlackDashed = 6
	}
}
