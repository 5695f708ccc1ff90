/*
 * Six angle display formats whose Description patterns give degrees-minutes-seconds,
 * degrees-decimal-minutes and decimal degrees, each at two precisions.
 */
using System.ComponentModel;

namespace GalveDex.Core.Enums
{
	[TypeConverter(typeof(Converters.EnumDescConverter))]
	public enum UnitsLoLa
	{
		[Description("DD°MM'SS\"")]
		DDMMSS,
		[Description("DD°MM.mmm'")]
		DDMMmmm,
		[Description("DD.dddd°")]
		DDdddd,
		[Description("DD°MM'SS.ss\"")]
		DDMMSSss,
		[Description("DD°MM.mmmmm'")]
		DDMMmmmmm,
		[Description("DD.dddddd°")]
		DDdddddd
	}
}
