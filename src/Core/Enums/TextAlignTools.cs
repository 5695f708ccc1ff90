using System.Windows.Forms;


namespace GalveDex.Core.Enums
{
	/// <summary>
	/// TextALign Tools allows conversion between different enum types used to describe font alignment.
	/// </summary>
	public class TextAlignTools
	{
		/// <summary>
		/// Converts a TA value into a TFF value.
		/// </summary>
		/// <returns>The converted value.</returns>
		public static TextFormatFlags ConvertToTFF(TextAlign ta)
		{
			// Keep the Graphics clip and translation so the text lands inside the caller's
			// clipped, offset drawing area.
			TextFormatFlags res = 
				TextFormatFlags.PreserveGraphicsClipping |
				TextFormatFlags.PreserveGraphicsTranslateTransform;

			// Only an exact TA_LEFT match adds no horizontal flag. Right takes precedence over
			// center.
			if (ta == TextAlign.TA_LEFT)
			{}
			else if ((ta & TextAlign.TA_RIGHT) != 0)
				res |= TextFormatFlags.Right;
			else if ((ta & TextAlign.TA_CENTER) != 0)
				res |= TextFormatFlags.HorizontalCenter;


			// Bottom takes precedence over baseline, and baseline maps to VerticalCenter.
			if (ta == TextAlign.TA_LEFT)
			{}
			else if ((ta & TextAlign.TA_BOTTOM) != 0)
				res |= TextFormatFlags.Bottom;
			else if ((ta & TextAlign.TA_BASELINE) != 0)
				res |= TextFormatFlags.VerticalCenter;

			return res;
		}

	}
}
