using System;
using System.ComponentModel;
using System.Globalization;

namespace GalveDex.Core
{
	/// <summary>
	/// Double converter that shows Globals.NODATA as Globals.csNA ("---"). That text, or an empty
	/// one, is read back as NODATA.
	/// </summary>
	public class DoubleNodataConverter : DoubleConverter
	{
		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
		{
			if (value is double && (double)value == Globals.NODATA && destinationType == typeof(string))
				return Globals.csNA;
			return base.ConvertTo(context, culture, value, destinationType);
		}

		public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
		{
			string s = value as string;
			if (s != null && (s.Trim().Length == 0 || s.Trim() == Globals.csNA))
				return (double)Globals.NODATA;
			return base.ConvertFrom(context, culture, value);
		}
	}
}
