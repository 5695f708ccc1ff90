using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;
using GalveDex.Symbols.Base;
using Xunit;

namespace GalveDex.Tests
{
	/// <summary>
	/// Changes values as a user does in a property grid, lists the values the grid shows, and
	/// checks that stored XML holds enums by number.
	/// </summary>
	internal static class GridEdits
	{
		private static readonly HashSet<string> EnumNames = new HashSet<string>(
			typeof(NavSym).Assembly.GetTypes().Where(t => t.IsEnum).SelectMany(Enum.GetNames));

		private static IEnumerable<PropertyDescriptor> Grid(object owner, ICollection names)
		{
			return TypeDescriptor.GetProperties(owner, new Attribute[] { BrowsableAttribute.Yes }).Cast<PropertyDescriptor>()
				.Where(p => names == null || names.Cast<object>().Contains(p.Name));
		}

		private static bool Expands(PropertyDescriptor p)
		{
			return p.Converter.GetPropertiesSupported() && !p.PropertyType.IsValueType;
		}

		/// <summary>
		/// Changes a colour in all four channels, moves a point or size, picks the next entry of a
		/// drop-down list, or steps a number, going into expandable values.
		/// </summary>
		public static void Edit(object owner, ICollection names = null)
		{
			foreach (PropertyDescriptor p in Grid(owner, names))
			{
				object value = p.GetValue(owner);
				if (Expands(p))
				{
					if (value != null)
						Edit(value);
					continue;
				}
				if (p.IsReadOnly)
					continue;

				ICollection list = p.Converter.GetStandardValuesSupported() ? p.Converter.GetStandardValues() : null;
				if ((list == null || list.Count == 0) && p.PropertyType.IsEnum)
					list = Enum.GetValues(p.PropertyType);
				object[] items = list?.Cast<object>().ToArray();

				if (value is Color c)
					p.SetValue(owner, Color.FromArgb(255 - c.A, 255 - c.R, c.G ^ 0x5A, c.B / 2));
				else if (value is Point at)
					p.SetValue(owner, new Point(at.X + 3, at.Y + 5));
				else if (value is Size size)
					p.SetValue(owner, new Size(size.Width + 7, size.Height + 9));
				else if (items != null && items.Length > 0)
					p.SetValue(owner, items[(Array.IndexOf(items, value) + 1) % items.Length]);
				else if (value is string)
					p.SetValue(owner, "12:34");
				else if (value is IConvertible number && !(value is bool))
					p.SetValue(owner, Convert.ChangeType(number.ToDouble(null) + 1, p.PropertyType));
			}
		}

		/// <summary>
		/// The values the grid shows, one "path=value" line each, leaving out the given paths.
		/// </summary>
		public static List<string> Shown(object owner, string path, ICollection names = null, params string[] skip)
		{
			List<string> lines = new List<string>();
			foreach (PropertyDescriptor p in Grid(owner, names).Where(p => !skip.Contains(path + "." + p.Name)))
			{
				object value = p.GetValue(owner);
				if (Expands(p))
				{
					if (value != null)
						lines.AddRange(Shown(value, path + "." + p.Name, null, skip));
				}
				else
					lines.Add(path + "." + p.Name + "=" + (value is Color c ? c.ToArgb().ToString("X8") : Convert.ToString(value, CultureInfo.InvariantCulture)));
			}
			return lines;
		}

		public static void AssertEnumsStoredByNumber(string xml)
		{
			XElement root = XElement.Parse(xml);
			IEnumerable<string> values = root.DescendantsAndSelf().Attributes().Select(a => a.Value)
				.Concat(root.DescendantsAndSelf().Where(e => !e.HasElements).Select(e => e.Value));
			Assert.DoesNotContain(values, v => EnumNames.Contains(v.Split(',')[0].Trim()));
		}
	}
}
