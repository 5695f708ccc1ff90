using System;

namespace GalveDex.Symbols
{
	/// <summary>
	/// Turn direction flags of a history fix; both set means the plane turned both ways.
	/// </summary>
	[Flags]
	public enum ePlaneTurn
	{
		PD_FLAG_LEFT = 1,
		PD_FLAG_RIGHT = 2
	}
}
