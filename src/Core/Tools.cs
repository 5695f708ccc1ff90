using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization.Formatters.Binary;
using System.Xml;
using System.Xml.XPath;
using GalveDex.Symbols;
using GalveDex.Symbols.Base;

namespace GalveDex.Core
{
	/// <summary>
	/// Helpers shared by the XML readers and writers and by the symbols: colour and number text,
	/// attribute reading with defaults, cloning, the symbol type lookup and a few small tools.
	/// </summary>
	public static class Tools
	{
		#region Colours
		/// <summary>
		/// Writes a colour as "0x" followed by four hex pairs: 255 minus alpha, blue, green, red.
		/// Opaque red is "0x000000FF". SettingsBase.ReadColor and ConvertToColor read this layout.
		/// </summary>
		public static string ConvertToHex(Color c)
		{
			return "0x" + (255 - c.A).ToString("X2") + c.B.ToString("X2") + c.G.ToString("X2") + c.R.ToString("X2");
		}

		/// <summary>
		/// Reads a colour written by ConvertToHex. The first two characters are skipped. Text that
		/// is too short or not hex throws.
		/// </summary>
		public static Color ConvertToColor(string s)
		{
			int alpha = int.Parse(s.Substring(2, 2), NumberStyles.HexNumber);
			int blue = int.Parse(s.Substring(4, 2), NumberStyles.HexNumber);
			int green = int.Parse(s.Substring(6, 2), NumberStyles.HexNumber);
			int red = int.Parse(s.Substring(8, 2), NumberStyles.HexNumber);
			return Color.FromArgb(255 - alpha, red, green, blue);
		}
		#endregion

		#region Booleans
		/// <summary>
		/// 1 for true, 0 for false.
		/// </summary>
		public static int ConvertToInt(bool b)
		{
			return b ? 1 : 0;
		}

		/// <summary>
		/// "1" for true, "0" for false.
		/// </summary>
		public static string BoolToString01(bool b)
		{
			return b ? "1" : "0";
		}

		/// <summary>
		/// A number is true when it is not zero; otherwise "true"/"false" in any case. Any other
		/// text is false.
		/// </summary>
		public static bool ConvertToBool(string s)
		{
			bool b = false;
			TryParseBool(s, ref b);
			return b;
		}

		private static bool TryParseBool(string s, ref bool b)
		{
			int i;
			if (int.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out i))
			{
				b = i != 0;
				return true;
			}
			return bool.TryParse(s, out b);
		}
		#endregion

		#region Numbers
		/// <summary>
		/// Parses a double written with a '.' separator, or else in the current culture (some
		/// writers use plain ToString()). On failure val is left unchanged and false is returned.
		/// </summary>
		public static bool TryParseDouble(string s, ref double val)
		{
			double d;
			if (double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out d) ||
				double.TryParse(s, NumberStyles.Float, CultureInfo.CurrentCulture, out d))
			{
				val = d;
				return true;
			}
			return false;
		}

		/// <summary>
		/// Float version of TryParseDouble.
		/// </summary>
		public static bool TryParseFloat(string s, ref float val)
		{
			float f;
			if (float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out f) ||
				float.TryParse(s, NumberStyles.Float, CultureInfo.CurrentCulture, out f))
			{
				val = f;
				return true;
			}
			return false;
		}

		/// <summary>
		/// Writes a double with a '.' separator, so TryParseDouble reads it back exactly.
		/// </summary>
		public static string DoubleToString(double d)
		{
			return d.ToString("R", CultureInfo.InvariantCulture);
		}
		#endregion

		#region Attribute reading (XmlReader)
		public static string ReadStringAttrDef(XmlReader reader, string attr, string def)
		{
			string s = reader.GetAttribute(attr);
			return s ?? def;
		}

		public static bool ReadBoolAttrDef(XmlReader reader, string attr, bool def)
		{
			string s = reader.GetAttribute(attr);
			if (s != null)
				TryParseBool(s, ref def);
			return def;
		}

		public static int ReadIntAttrDef(XmlReader reader, string attr, int def)
		{
			int i;
			if (int.TryParse(reader.GetAttribute(attr), NumberStyles.Integer, CultureInfo.InvariantCulture, out i))
				return i;
			return def;
		}

		public static short ReadShortAttrDef(XmlReader reader, string attr, short def)
		{
			short i;
			if (short.TryParse(reader.GetAttribute(attr), NumberStyles.Integer, CultureInfo.InvariantCulture, out i))
				return i;
			return def;
		}

		public static float ReadFloatAttrDef(XmlReader reader, string attr, float def)
		{
			TryParseFloat(reader.GetAttribute(attr), ref def);
			return def;
		}

		/// <summary>
		/// Reads a colour written by ConvertToHex; a missing or bad attribute gives def.
		/// </summary>
		public static Color ReadColorAttrDef(XmlReader reader, string attr, Color def)
		{
			string s = reader.GetAttribute(attr);
			if (s == null)
				return def;
			try
			{
				return ConvertToColor(s);
			}
			catch (Exception)
			{
				return def;
			}
		}

		/// <summary>
		/// Reads an enum written either as a number or by name (flags as "A, B"); a missing or
		/// bad attribute gives def.
		/// </summary>
		public static T ReadEnumAttrDef<T>(XmlReader reader, string attr, T def) where T : struct
		{
			string s = reader.GetAttribute(attr);
			T val;
			if (s != null && Enum.TryParse<T>(s, true, out val))
				return val;
			return def;
		}
		#endregion

		#region Attribute reading (XPathNavigator)
		public static int ReadIntAttrDef(XPathNavigator nav, string attr, int def)
		{
			int i;
			if (int.TryParse(nav.GetAttribute(attr, ""), NumberStyles.Integer, CultureInfo.InvariantCulture, out i))
				return i;
			return def;
		}

		public static double ReadDoubleAttrDef(XPathNavigator nav, string attr, double def)
		{
			TryParseDouble(nav.GetAttribute(attr, ""), ref def);
			return def;
		}
		#endregion

		#region Arrays and objects
		/// <summary>
		/// True when the first count bytes of both arrays are equal (false if one is shorter).
		/// </summary>
		public static bool CompareByteArrays(byte[] a, byte[] b, int count)
		{
			if (a == null || b == null || a.Length < count || b.Length < count)
				return false;
			for (int i = 0; i < count; i++)
				if (a[i] != b[i])
					return false;
			return true;
		}

		/// <summary>
		/// Copies count elements starting at start into a new array.
		/// </summary>
		public static T[] SubArray<T>(T[] data, int start, int count)
		{
			T[] result = new T[count];
			Array.Copy(data, start, result, 0, count);
			return result;
		}

		/// <summary>
		/// Deep copy of a [Serializable] object graph through the BinaryFormatter.
		/// </summary>
		public static T DeepClone<T>(T obj)
		{
			using (MemoryStream ms = new MemoryStream())
			{
				BinaryFormatter bf = new BinaryFormatter();
				bf.Serialize(ms, obj);
				ms.Position = 0;
				return (T)bf.Deserialize(ms);
			}
		}
		#endregion

		#region Angles
		/// <summary>
		/// Difference a2 - a1 in radians, brought into the range -pi..pi.
		/// </summary>
		public static double AngleDif(double a1, double a2)
		{
			double d = Math.IEEERemainder(a2 - a1, 2 * Math.PI);
			if (d <= -Math.PI)
				d += 2 * Math.PI;
			return d;
		}
		#endregion

		#region Symbols
		/// <summary>
		/// Finds the type ns.name in this assembly, ignoring case (XML tags are the lower-case
		/// class names). Returns null when there is none.
		/// </summary>
		public static Type GetType(string ns, string name)
		{
			return Assembly.GetExecutingAssembly().GetType(ns + "." + name, false, true);
		}

		/// <summary>
		/// Moves every PlaneSym to the end of the list, keeping the order of the others. Symbols
		/// are painted in list order, so the plane is drawn on top, and RoseSym finds it as the
		/// last symbol.
		/// </summary>
		public static void EnsureProperSymbolOrder(List<NavSym> symbols)
		{
			List<NavSym> planes = symbols.FindAll(s => s is PlaneSym);
			symbols.RemoveAll(s => s is PlaneSym);
			symbols.AddRange(planes);
		}
		#endregion
	}
}
