/*
 * Speed units, including fpm for vertical rate; Description attributes hold the short labels shown
 * per member.
 */
using System.ComponentModel;

namespace GalveDex.Core.Enums
{
	[TypeConverter(typeof(Converters.EnumDescConverter))]
	public enum UnitsSpeed
	{
		[Description("km/h")]
		Kph,
		[Description("kts")]
		Kts,
		[Description("mph")]
		Mph,
		[Description("m/s")]
		Ms,
		[Description("fpm")]
		Fpm,
	}
}
