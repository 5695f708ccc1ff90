using System;
using System.ComponentModel;
using System.Globalization;

namespace GalveDex.Core.Converters
{
	/// <summary>
	/// Number converter for zoom distances in metres (int or double properties). It offers the
	/// usual map zoom steps in a drop-down list; any other number may be typed.
	/// </summary>
	public class SpinZoomConverter : TypeConverter
	{
		private static readonly int[] zoomSteps = { 100, 200, 500, 1000, 2000, 5000, 10000, 20000, 50000, 100000, 200000, 500000 };

		public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
		{
			return sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);
		}

		public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
		{
			if (value is string)
				return ToPropertyType(context, double.Parse((string)value, NumberStyles.Float, culture));
			return base.ConvertFrom(context, culture, value);
		}

		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
		{
			if (destinationType == typeof(string) && (value is int || value is double))
				return Convert.ToDouble(value).ToString(culture);
			return base.ConvertTo(context, culture, value, destinationType);
		}

		public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
		{
			return true;
		}

		public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
		{
			return false;
		}

		public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
		{
			object[] values = new object[zoomSteps.Length];
			for (int i = 0; i < zoomSteps.Length; i++)
				values[i] = ToPropertyType(context, zoomSteps[i]);
			return new StandardValuesCollection(values);
		}

		/// <summary>
		/// The number as the type of the edited property (int when unknown).
		/// </summary>
		private static object ToPropertyType(ITypeDescriptorContext context, double value)
		{
			if (context != null && context.PropertyDescriptor != null && context.PropertyDescriptor.PropertyType == typeof(double))
				return value;
			return (int)Math.Round(value);
		}
	}
}
