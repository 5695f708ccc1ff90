using System;
using System.Drawing;

namespace GalveDex.GUI.Drawing
{
	/// <summary>
	/// Text measuring, matching the way CCanvas draws text (typographic format, pixel fonts).
	/// </summary>
	public static class TTFUtils
	{
		private static readonly Graphics measure = Graphics.FromImage(new Bitmap(1, 1));

		/// <summary>
		/// Size in pixels of the string drawn in the given font; empty for a null string.
		/// </summary>
		public static Size SDL_TextSize(string text, Font font)
		{
			if (text == null)
				return Size.Empty;
			SizeF size = measure.MeasureString(text, font, PointF.Empty, StringFormat.GenericTypographic);
			return new Size((int)Math.Ceiling(size.Width), (int)Math.Ceiling(size.Height));
		}
	}
}
