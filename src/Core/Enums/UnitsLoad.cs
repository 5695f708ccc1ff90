/*
 * Two load-per-area units, kg/m2 and lb/ft2, labelled through Description attributes.
 */
using System.ComponentModel;

namespace GalveDex.Core.Enums
{
	[TypeConverter(typeof(Converters.EnumDescConverter))]
	public enum UnitsLoad
	{
		[Description("kg/m2")]
		KgM2,
		[Description("lb/ft2")]
		LbFt2
	}
}
