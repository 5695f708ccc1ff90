namespace GalveDex.Core.Enums
{
	public enum UnitsCourse
	{
		True = 0,
		Magnetic = 1
	}
}
