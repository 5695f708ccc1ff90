/*
 * Two temperature units with °C and °F Description labels attached.
 */
using System.ComponentModel;

namespace GalveDex.Core.Enums
{
	[TypeConverter(typeof(Converters.EnumDescConverter))]
	public enum UnitsTemp
	{
		[Description("°C")]
		Celsius,
		[Description("°F")]
		Farnheit
	}
}
