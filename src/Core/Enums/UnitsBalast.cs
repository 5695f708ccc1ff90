/*
 * Three unit options with explicit values 0, 1 and 2, which pins their integers.
 */
namespace GalveDex.Core.Enums
{
	public enum UnitsBalast
	{
		Overload = 0,
		Load = 1,
		Weight = 2
	}
}
