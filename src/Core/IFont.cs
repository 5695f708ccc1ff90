/*
 * Contract for font size, flags and text alignment, plus an Invalidate call.
 */
using GalveDex.Core.Enums;

namespace GalveDex.Core
{
	public interface IFont
	{
		int FontSize { get; set; }
		FontFlags FontFlags { get; set; }
		TextAlign TextAlignment { get; set; }
		void Invalidate();
	}
}
