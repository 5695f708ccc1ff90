namespace GalveDex.Symbols
{
	/// <summary>
	/// Which of the plane symbol's two centre points is edited by moving it.
	/// </summary>
	public enum PlanePosition
	{
		North,
		Track
	}
}
