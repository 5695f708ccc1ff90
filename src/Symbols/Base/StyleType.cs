namespace GalveDex.Symbols.Base
{
	/// <summary>
	/// Kind of a style: Local is a symbol's own, the others are the page styles.
	/// </summary>
	public enum StyleType
	{
		Local,
		Title,
		Data,
		Single
	}
}
