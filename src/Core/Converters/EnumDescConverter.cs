using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Reflection;

namespace GalveDex.Core.Converters
{
	/// <summary>
	/// Enum converter that shows each member by its [Description] (or SRDescription) text, and
	/// by its name when it has none. Flag combinations show the texts of their members joined by
	/// ", ". Text is converted back by description or by name.
	/// </summary>
	public class EnumDescConverter : EnumConverter
	{
		protected Type type;

		public EnumDescConverter(Type type) : base(type)
		{
			this.type = type;
		}

		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
		{
			if (value is Enum && destinationType == typeof(string))
				return GetEnumDescription((Enum)value);
			return base.ConvertTo(context, culture, value, destinationType);
		}

		public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
		{
			if (value is string)
			{
				FieldInfo whole = FindField(((string)value).Trim());
				if (whole != null)
					return whole.GetValue(null);
				object result = null;
				foreach (string part in ((string)value).Split(','))
				{
					FieldInfo fi = FindField(part.Trim());
					if (fi == null)
						return base.ConvertFrom(context, culture, value);
					// Several parts are flag members, which are combined.
					result = (result == null) ? fi.GetValue(null) :
						Enum.ToObject(type, ToBits(result) | ToBits(fi.GetValue(null)));
				}
				return result;
			}
			return base.ConvertFrom(context, culture, value);
		}

		/// <summary>
		/// The description of an enum value. A value that is no single member is shown as the
		/// descriptions of its flag members, or as its number.
		/// </summary>
		public static string GetEnumDescription(Enum value)
		{
			Type t = value.GetType();
			string name = Enum.GetName(t, value);
			if (name != null)
				return GetDescription(t.GetField(name));
			if (!t.IsDefined(typeof(FlagsAttribute), false))
				return value.ToString();

			// A flag combination: the texts of the non-zero members it contains, each value once
			// (members sharing a value are aliases).
			ulong bits = ToBits(value);
			List<ulong> seen = new List<ulong>();
			string res = null;
			foreach (FieldInfo fi in t.GetFields(BindingFlags.Public | BindingFlags.Static))
			{
				ulong fv = ToBits(fi.GetValue(null));
				if (fv != 0 && (bits & fv) == fv && !seen.Contains(fv))
				{
					seen.Add(fv);
					res = (res == null) ? GetDescription(fi) : res + ", " + GetDescription(fi);
				}
			}
			return res ?? value.ToString();
		}

		private static ulong ToBits(object value)
		{
			switch (Convert.GetTypeCode(value))
			{
				case TypeCode.SByte:
				case TypeCode.Int16:
				case TypeCode.Int32:
				case TypeCode.Int64:
					return unchecked((ulong)Convert.ToInt64(value));
				default:
					return Convert.ToUInt64(value);
			}
		}

		private static string GetDescription(FieldInfo fi)
		{
			DescriptionAttribute[] attributes = (DescriptionAttribute[])fi.GetCustomAttributes(typeof(DescriptionAttribute), false);
			return (attributes.Length > 0) ? attributes[0].Description : fi.Name;
		}

		private FieldInfo FindField(string text)
		{
			foreach (FieldInfo fi in type.GetFields(BindingFlags.Public | BindingFlags.Static))
				if (GetDescription(fi) == text || fi.Name == text)
					return fi;
			return null;
		}
	}
}
