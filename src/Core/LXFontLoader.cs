namespace GalveDex.Core
{
	using System;
	using System.Drawing.Text;
	using System.IO;

	/// <summary>
	/// Holds the display font of the devices, loaded once at the start from the font file that
	/// ships beside the program (Fonts/DejaVuSans.ttf).
	/// </summary>
	public static class LXFontLoader
	{
		public static PrivateFontCollection pfc = new PrivateFontCollection();

		/// <summary>
		/// Adds the shipped font to pfc, so that pfc.Families[0] is the device font.
		/// </summary>
		public static void Load()
		{
			if (pfc.Families.Length == 0)
				pfc.AddFontFile(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Fonts", "DejaVuSans.ttf"));
		}
	}
}
