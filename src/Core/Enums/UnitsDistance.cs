/*
 * Distance units, each labelled by a short Description, with EnumDescConverter attached as
 * converter.
 */
using System.ComponentModel;

namespace GalveDex.Core.Enums
{
	[TypeConverter(typeof(Converters.EnumDescConverter))]
	public enum UnitsDistance
	{
		[Description("km")]
		Km,
		[Description("nm")]
		Nm,
		[Description("mi")]
		Mi,
		[Description("m")]
		M,
		[Description("ft")]
		Ft
	}
}
