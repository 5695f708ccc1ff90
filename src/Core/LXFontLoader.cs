namespace GalveDex.Core
{
	using System;
	using System.Drawing;
	using System.Drawing.Text;
	using System.IO;
	using System.Linq;

	/// <summary>
	/// Holds the display font of the devices, loaded once at the start from the font file that
	/// ships beside the program (Fonts/DejaVuSans.ttf).
	/// </summary>
	public static class LXFontLoader
	{
		public static DeviceFontCollection pfc = new DeviceFontCollection();

		/// <summary>
		/// Adds the shipped font to pfc, so that pfc.Families[0] is the device font.
		/// </summary>
		public static void Load()
		{
			if (pfc.Families.Length == 0)
				pfc.AddFontFile(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Fonts", "DejaVuSans.ttf"));
		}
	}

	/// <summary>
	/// A PrivateFontCollection whose families are made once and kept. Mono frees the native family
	/// shared by all wrappers as soon as one wrapper is finalized, and it draws the text of a
	/// private family as empty boxes; so a family that the system also has is taken from the
	/// system by its name.
	/// </summary>
	public class DeviceFontCollection
	{
		private readonly PrivateFontCollection collection = new PrivateFontCollection();
		private FontFamily[] families;

		public void AddFontFile(string fileName)
		{
			collection.AddFontFile(fileName);
			families = null;
		}

		public FontFamily[] Families
		{
			get
			{
				if (families == null)
					families = collection.Families.Select(SystemFamily).ToArray();
				return families;
			}
		}

		private static FontFamily SystemFamily(FontFamily family)
		{
			try { return new FontFamily(family.Name); }
			catch (ArgumentException) { return family; }
		}
	}
}
