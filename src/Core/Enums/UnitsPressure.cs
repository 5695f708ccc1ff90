/*
 * Pressure units mbar, mmHg and inHg, with Description labels and EnumDescConverter attached.
 */
using System.ComponentModel;

namespace GalveDex.Core.Enums
{
	[TypeConverter(typeof(Converters.EnumDescConverter))]
	public enum UnitsPressure
	{
		[Description("mbar")]
		Mbar,
		[Description("mmHg")]
		MmHg,
		[Description("inHg")]
		InHg
	}
}
