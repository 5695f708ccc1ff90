namespace GalveDex.Symbols
{
	/// <summary>
	/// Outline of the plane symbol. The number indexes PlaneSym.Planes and is stored in XML
	/// ("style"), so it must stay within 0..3.
	/// </summary>
	public enum PlaneStyle : uint
	{
		GliderPlane1 = 0,
		GliderPlane2 = 1,
		PowerPlane = 2,
		Helicopter = 3
	}
}
