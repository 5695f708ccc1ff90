using System;

namespace GalveDex.Core.Enums
{
	/// <summary>
	/// Alignment of the two text columns of a checklist row. Bit 1 set right-aligns the title
	/// column and bit 0 set right-aligns the data column (CheckItemSym.DTA_LEFT_MASK and
	/// DTA_RIGHT_MASK). Stored as a number in the XML.
	/// </summary>
	[Serializable]
	public enum DuoTextAlign
	{
		/// <summary>Both columns left-aligned.</summary>
		Left = 0,
		/// <summary>Title left, data right: each text sits at its outer side.</summary>
		Side = 1,
		/// <summary>Title right, data left: both texts meet at the split.</summary>
		Center = 2
	}
}
