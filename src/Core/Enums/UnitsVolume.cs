/*
 * Volume unit, liter or gallon, pinned to the integer values 0 and 1.
 */
namespace GalveDex.Core.Enums
{
	public enum UnitsVolume
	{
		Liter = 0,
		Gallon = 1
	}
}
