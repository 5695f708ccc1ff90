/*
 * Converts bools to and from one fixed pair of words for a property grid; each subclass only
 * supplies the pair, first the word for true and then the word for false. Text matching neither
 * word, and any value that is not a bool, is left to BooleanConverter.
 */
using System;
using System.ComponentModel;
using System.Globalization;

namespace GalveDex.Core.Converters
{
	/// <summary>
	/// Shows a bool as one of two words in the property grid, e.g. "Yes"/"No".
	/// </summary>
	public abstract class BoolTextConverter : BooleanConverter
	{
		private readonly string trueText;
		private readonly string falseText;

		protected BoolTextConverter(string trueText, string falseText)
		{
			this.trueText = trueText;
			this.falseText = falseText;
		}

		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
		{
			// Only a bool going to string is mapped to a word; every other value or target type
			// falls through to the base converter.
			if (value is bool && destinationType == typeof(string))
				return (bool)value ? trueText : falseText;
			return base.ConvertTo(context, culture, value, destinationType);
		}

		public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
		{
			string s = value as string;
			if (s != null)
			{
				// The match is trimmed and ignores case, so " yes " reads as true with
				// YesNoConverter; other text such as "true" goes to BooleanConverter, which parses
				// it or throws.
				if (string.Equals(s.Trim(), trueText, StringComparison.OrdinalIgnoreCase))
					return true;
				if (string.Equals(s.Trim(), falseText, StringComparison.OrdinalIgnoreCase))
					return false;
			}
			return base.ConvertFrom(context, culture, value);
		}
	}

	/// <summary>"Yes" / "No".</summary>
	public class YesNoConverter : BoolTextConverter
	{
		public YesNoConverter() : base("Yes", "No") { }
	}

	/// <summary>"On" / "Off".</summary>
	public class OnOffConverter : BoolTextConverter
	{
		public OnOffConverter() : base("On", "Off") { }
	}

	/// <summary>"Show" / "Hide".</summary>
	public class ShowHideConverter : BoolTextConverter
	{
		public ShowHideConverter() : base("Show", "Hide") { }
	}

	/// <summary>"Horizontal" / "Vertical" (true = horizontal).</summary>
	public class HorVertConverter : BoolTextConverter
	{
		/// <summary>
		/// The first word is the true value, so a true property shows as Horizontal.
		/// </summary>
		public HorVertConverter() : base("Horizontal", "Vertical") { }
	}

	/// <summary>"Left" / "Right" (true = left).</summary>
	public class LeftRightConverter : BoolTextConverter
	{
		public LeftRightConverter() : base("Left", "Right") { }
	}
}
