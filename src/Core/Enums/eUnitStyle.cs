namespace GalveDex.Core.Enums
{
	/// <summary>
	/// How a unit is appended to a formatted value: its short or its long name.
	/// </summary>
	public enum eUnitStyle
	{
		eusShort,
		eusLong
	}
}
