using System.Drawing;
using System.Xml;

namespace GalveDex.Core.TagReaderExtension
{
	/// <summary>
	/// XmlReader extension methods that read an attribute of the current element, or return the
	/// given default when it is missing or cannot be parsed. Same rules as the Tools.Read*AttrDef
	/// methods.
	/// </summary>
	public static class XmlReaderExtensions
	{
		public static bool ReadBoolAttrDef(this XmlReader reader, string attr, bool def)
		{
			return Tools.ReadBoolAttrDef(reader, attr, def);
		}

		public static int ReadIntAttrDef(this XmlReader reader, string attr, int def)
		{
			return Tools.ReadIntAttrDef(reader, attr, def);
		}

		public static Color ReadColorAttrDef(this XmlReader reader, string attr, Color def)
		{
			return Tools.ReadColorAttrDef(reader, attr, def);
		}

		public static T ReadEnumAttrDef<T>(this XmlReader reader, string attr, T def) where T : struct
		{
			return Tools.ReadEnumAttrDef<T>(reader, attr, def);
		}
	}
}
