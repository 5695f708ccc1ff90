using GalveDex.Core.Enums;

namespace GalveDex.Symbols
{
	/// <summary>
	/// Unit of an altitude value box. Every member except Auto has the number of the
	/// UnitsDistance member of the same name, because the box casts it to UnitsDistance. Auto
	/// lies above every UnitsDistance number, so Units.AltToStr falls back to the profile's
	/// altitude unit for it, and it is not written to XML.
	/// </summary>
	public enum DataUnitsAltitude
	{
		Km = UnitsDistance.Km,
		Nm = UnitsDistance.Nm,
		Mi = UnitsDistance.Mi,
		M = UnitsDistance.M,
		Ft = UnitsDistance.Ft,
		Auto = 0xFF
	}
}
