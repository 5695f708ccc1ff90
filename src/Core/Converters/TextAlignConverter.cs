/*
 * Converts text-alignment enum values to and from display strings for property grids, using a
 * field's DescriptionAttribute when it has one and its name otherwise. ConvertTo and ConvertFrom
 * send strings through the static reflection lookups below. GetStandardValues builds the dropdown
 * list once from the constructor's type and caches it. Enum-to-string output joins one horizontal
 * and one vertical part with a comma.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Globalization;
using System.Reflection;
using GalveDex.Core.Enums;

namespace GalveDex.Core.Converters
{
	/// <summary>
	/// Convert EnumConverter to the EnumType
	/// </summary>
	public class TextAlignConverter : EnumConverter
	{
		protected Type type;

		/// <summary>
		/// Built on the first GetStandardValues call and reused after that.
		/// </summary>
		private StandardValuesCollection values;
		
		public TextAlignConverter(Type type) : base(type)
		{
			this.type = type;
		}
		
		/// <summary>
		/// Overrides the ConvertTo method of TypeConverter.
		/// </summary>
		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
		{
			if (destinationType == null)
			{
				throw new ArgumentNullException("destinationType");
			}
		
			if (value is Enum)
			{
				if (destinationType == typeof(string))
					return GetEnumDescription((Enum)value);
				else if (destinationType == typeof(Enum[]))
				{
					return new Enum[]{(Enum)Enum.ToObject(type, value)};
				}
			}
		
			if (value is string && destinationType == typeof(string))
			{
				// A string is taken as a field name and mapped to its description, so it must name
				// a public field of the converter's type.
				return GetEnumDescription(type, (string)value);
			}
		
			return base.ConvertTo(context, culture, value, destinationType);
		}

		/// <summary>
		/// Overrides the ConvertFrom method of TypeConverter.
		/// </summary>
		public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
		{
			if (value is string)
			{
				// Accepts either a description or a field name; text that matches neither is
				// returned unchanged as a string, not as an enum.
				return GetEnumValue(type, (string)value);
			}
			return base.ConvertFrom(context, culture, value);		
		}

		public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
		{
			if (values == null)
			{
				FieldInfo[] fields = type.GetFields(BindingFlags.Static | BindingFlags.Public);
			
				ArrayList valueList = null;
				if (fields != null && fields.Length > 0)
				{
					valueList = new ArrayList(fields.Length);
				}
				
				if (valueList != null)
				{
					foreach (FieldInfo field in fields)
					{
						BrowsableAttribute browsableAttr = null;
						// When several BrowsableAttribute instances are found the last one wins; a
						// field with none counts as browsable.
						foreach (Attribute attr in field.GetCustomAttributes(typeof(BrowsableAttribute), false))
						{
							browsableAttr = attr as BrowsableAttribute;
						}
					
						if (browsableAttr == null || browsableAttr.Browsable == true)
						{
							object fieldValue = null;
							try
							{
								if (field.Name != null)
								{
									fieldValue = Enum.Parse(type, field.Name);
								}
							}
							catch (ArgumentException) {}
							if (fieldValue != null)
							{
								valueList.Add(fieldValue);
							}
						}
					}
				}
			
				// With no public static fields the list stays null and the collection is built
				// from null.
				Array array = valueList != null?valueList.ToArray():null;
				
				values = new StandardValuesCollection(array);
			}
			return values;
		}

		/// <summary>
		/// Converts the enum value to the description string.
		/// </summary>
		public static string GetEnumDescription(Enum value)
		{
			TextAlign mask = (TextAlign)value;
			string res = "";
			
			// Center is tested before right, so it wins when both bits are set; with neither set,
			// the left description is used.
			if ((mask & TextAlign.TA_CENTER) != 0)
				res = GetEnumDescription(typeof(GalveDex.Core.Enums.TextAlign), "TA_CENTER");
			else if ((mask & TextAlign.TA_RIGHT) != 0)
				res = GetEnumDescription(typeof(GalveDex.Core.Enums.TextAlign), "TA_RIGHT");
			else
				res = GetEnumDescription(typeof(GalveDex.Core.Enums.TextAlign), "TA_LEFT");

			// Vertical part: baseline, then bottom, with top as the fallback, so a value with no
			// alignment bits reads "TA_LEFT, TA_TOP" when neither field has a description.
			if ((mask & TextAlign.TA_BASELINE) != 0)
				res += ", " + GetEnumDescription(typeof(GalveDex.Core.Enums.TextAlign), "TA_BASELINE");
			else if ((mask & TextAlign.TA_BOTTOM) != 0)
				res += ", " + GetEnumDescription(typeof(GalveDex.Core.Enums.TextAlign), "TA_BOTTOM");
			else
				res += ", " + GetEnumDescription(typeof(GalveDex.Core.Enums.TextAlign), "TA_TOP");

			return res;
		}
		
		
		public static string GetEnumDescription(Type value, string name)
		{
			FieldInfo fi = value.GetField(name);

			DescriptionAttribute[] attributes = (DescriptionAttribute[])fi.GetCustomAttributes(typeof(DescriptionAttribute), false);

			return (attributes.Length > 0) ? attributes[0].Description : name;            
		}

		public static object GetEnumValue(Type value, string description)
		{
			FieldInfo[] fis = value.GetFields();
			foreach (FieldInfo fi in fis)
			{
				DescriptionAttribute[] attributes = (DescriptionAttribute[])fi.GetCustomAttributes(typeof(DescriptionAttribute), false);
				if (attributes.Length > 0)
					if (attributes[0].Description == description)
						return fi.GetValue(fi.Name);
				// The name test runs after the description test on each field, so the first field
				// that matches either way wins.
				if (fi.Name == description)
					return fi.GetValue(fi.Name);
			}
			return description;
		}
	}
}
