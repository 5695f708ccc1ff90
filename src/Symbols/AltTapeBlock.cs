namespace GalveDex.Symbols
{
	/// <summary>
	/// What the top or bottom value box of the altitude tape shows. Stored in XML by number
	/// ("topbox", "botbox"), so the numbers must not change.
	/// </summary>
	public enum AltTapeBlock
	{
		None = 0,
		QNH = 1,
		AGL = 2,
		MSL = 3,
		FL = 4
	}
}
