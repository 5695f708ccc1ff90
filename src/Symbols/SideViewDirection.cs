namespace GalveDex.Symbols
{
	/// <summary>
	/// Direction the side view looks along. Stored in XML by number ("dirsrc").
	/// </summary>
	public enum SideViewDirection
	{
		PlaneCrs = 0
	}
}
