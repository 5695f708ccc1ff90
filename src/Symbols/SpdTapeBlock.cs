namespace GalveDex.Symbols
{
	/// <summary>
	/// What the top or bottom value box of the speed tape shows. Stored in XML by number
	/// ("topbox", "botbox"), so the numbers must not change.
	/// </summary>
	public enum SpdTapeBlock
	{
		None = 0,
		TAS = 1,
		GS = 2,
		OAT = 3
	}
}
