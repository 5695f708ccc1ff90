/*
 * Course reference, geographic or magnetic, pinned to the integer values 0 and 1.
 */
namespace GalveDex.Core.Enums
{
	public enum UnitsCourse
	{
		Geographic = 0,
		Magnetic = 1
	}
}
