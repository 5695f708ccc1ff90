/*
 * Stores a start and end color as one value and lets design-time tooling edit it.
 * ColorGradientConverter reads text in the form "start | end", writes the same form back, and
 * produces an InstanceDescriptor so designer code can rebuild the value through the two-color
 * constructor. It also lets the property grid expand StartColor and EndColor and rebuild the
 * object from their edited values.
 */
using System;
using System.ComponentModel;
using System.Drawing;

namespace GalveDex.GUI.Editors.DataSymEditor
{
	[Serializable]
	[TypeConverter(typeof(ColorGradientConverter))]
	public class ColorGradient
	{
		Color startColor;
		Color endColor;
		public ColorGradient(Color start, Color end)
		{
			startColor = start;
			endColor = end;
		}
		
		public Color StartColor
		{
			get {
				return startColor;
			}
			set {
				startColor = value;
			}
		}
		
		public Color EndColor
		{
			get {
				return endColor;
			}
			set {
				endColor = value;
			}
		}
		
		public override string ToString()
		{
			return "{StartColor=" + startColor + ", EndColor=" + endColor + "}";
		}
		
		/// <summary>
		/// Two gradients are equal when both colors match by value; null or any other type gives
		/// false.
		/// </summary>
		public override bool Equals(object obj)
		{
			ColorGradient clr = obj as ColorGradient;
			if (clr != null)
			{
				if (this.StartColor == clr.StartColor
				    && this.EndColor == clr.EndColor)
					return true;
				else return false;
			}
			else return false;
		}
		
		public override int GetHashCode()
		{
			// Multiplying the start hash by 397 before the XOR means swapped start and end colors
			// usually hash differently, while equal gradients still hash alike.
			return this.startColor.GetHashCode() * 397 ^ this.endColor.GetHashCode();
		}
	}
	
	public class ColorGradientConverter : TypeConverter
	{
		public override bool CanConvertFrom(System.ComponentModel.ITypeDescriptorContext context, Type sourceType)
		{
			return ( sourceType == typeof(string) || base.CanConvertFrom(context, sourceType) );
		}

		/// <summary>
		/// Conversion to string comes from the base converter; this override only adds
		/// InstanceDescriptor.
		/// </summary>
		public override bool CanConvertTo(System.ComponentModel.ITypeDescriptorContext context, Type destinationType)
		{
			return ( destinationType == typeof(System.ComponentModel.Design.Serialization.InstanceDescriptor) || base.CanConvertTo(context, destinationType) );
		}

		public override object ConvertFrom(System.ComponentModel.ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
		{
			string text = (value as string);
			if (text != null)
			{
				text = text.Trim();
				// Empty or whitespace-only text yields null rather than a gradient.
				if (text.Length == 0)
					return null;
				
				char[] sep = {'|'};
				// Each part is parsed by the Color converter before the count check, so a bad
				// color throws from that converter. For example, "200,0,0 | DarkRed" splits into
				// two parts, giving start (200,0,0) and end DarkRed, while "Red" alone parses but
				// then fails the count check.
				string[] items = text.Split(sep);
				Color[] colors = new Color[items.Length];
				TypeConverter colorConverter = TypeDescriptor.GetConverter(typeof(Color));
				for (int i = 0; i < colors.Length; ++i)
				{
					colors[i] = (Color)colorConverter.ConvertFromString(context, culture, items[i]);
				}
				
				if (colors.Length != 2)
				{
					throw new ArgumentException("Text parsing failed. Missing an argument?", "StartColor,EndColor");
				}
				
				return new ColorGradient(colors[0], colors[1]);
			}
			return base.ConvertFrom(context, culture, value);
		}

		public override object ConvertTo(System.ComponentModel.ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
		{
			if (destinationType == null)
			{
				throw new ArgumentNullException("destinationType");
			}
			if (value is ColorGradient)
			{
				if (destinationType == typeof(string))
				{
					ColorGradient clr = (ColorGradient)value;
					
					if (culture == null)
						culture = System.Globalization.CultureInfo.CurrentCulture;
					// The " | " separator keeps the output in the same form ConvertFrom splits on
					// '|'.
					string sep = " | ";
					
					TypeConverter colorConverter = TypeDescriptor.GetConverter(typeof(Color));
					
					string[] items = new string[2];
					items[0] = colorConverter.ConvertToString(context, culture, clr.StartColor);
					items[1] = colorConverter.ConvertToString(context, culture, clr.EndColor);
					
					return string.Join(sep, items);
				}
				if (destinationType == typeof(System.ComponentModel.Design.Serialization.InstanceDescriptor))
				{
					ColorGradient clr = (ColorGradient)value;
					// If the two-color constructor is not found, control falls through to the base
					// conversion.
					System.Reflection.ConstructorInfo ctor = typeof(ColorGradient).GetConstructor(new Type[] { typeof(Color), typeof(Color) });
					if (ctor != null)
					{
						return new System.ComponentModel.Design.Serialization.InstanceDescriptor(ctor, new object[] { clr.StartColor, clr.EndColor });
					}
				}
			}
			return base.ConvertTo(context, culture, value, destinationType);
		}

		/// <summary>
		/// The property grid calls this with the edited sub-property values; any missing or
		/// non-Color entry throws.
		/// </summary>
		public override object CreateInstance(System.ComponentModel.ITypeDescriptorContext context, System.Collections.IDictionary propertyValues)
		{
			if (propertyValues == null)
			{
				throw new ArgumentNullException("propertyValues");
			}
			object obj2 = propertyValues["StartColor"];
			object obj3 = propertyValues["EndColor"];
			if ((((obj2 == null) || (obj3 == null)) || (!(obj2 is Color) || !(obj3 is Color))))
			{
				throw new ArgumentException("Invalid property values");
			}
			return new ColorGradient((Color)obj2, (Color)obj3);
		}

		public override bool GetCreateInstanceSupported(System.ComponentModel.ITypeDescriptorContext context)
		{
			// Returning true makes the grid rebuild the object through CreateInstance rather than
			// changing it in place.
			return true;
		}

		public override PropertyDescriptorCollection GetProperties(System.ComponentModel.ITypeDescriptorContext context, object value, Attribute[] attributes)
		{
			// The sort lists StartColor before EndColor, matching the text order.
			return TypeDescriptor.GetProperties(typeof(ColorGradient), attributes).Sort(new string[] { "StartColor", "EndColor" });
		}

		public override bool GetPropertiesSupported(System.ComponentModel.ITypeDescriptorContext context)
		{
			return true;
		}
	}
}
