/*
 * Weight units kg and lbs, labelled via Description attributes and EnumDescConverter.
 */
using System.ComponentModel;

namespace GalveDex.Core.Enums
{
	[TypeConverter(typeof(Converters.EnumDescConverter))]
	public enum UnitsWeight
	{
		[Description("kg")]
		Kg,
		[Description("lbs")]
		Lbs
	}
}
