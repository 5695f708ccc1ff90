namespace GalveDex.Symbols
{
	/// <summary>
	/// Shape of the artificial horizon. Stored in XML by number ("style").
	/// </summary>
	public enum AhrsStyle
	{
		Rect = 0,
		Round = 1,
		Circle = 2
	}
}
