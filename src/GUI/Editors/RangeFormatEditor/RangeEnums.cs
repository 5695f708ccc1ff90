using System;

namespace GalveDex.GUI.Editors.RangeFormatEditor
{
	/// <summary>
	/// Flags of one coloured range.
	/// </summary>
	[Serializable]
	[Flags]
	public enum eRangeFlag
	{
		/// <summary>No flag.</summary>
		None = 0,
		/// <summary>The value text blinks while the value is in the range.</summary>
		BlinkText = 1,
		/// <summary>The range was marked with '!' in the format string.</summary>
		Overwrap = 2
	}

	/// <summary>
	/// Preset fill of a range. The numbers are the codes stored in range fill data, whose alpha
	/// byte is zero, so they must stay within 0..7.
	/// </summary>
	public enum RangeFill : uint
	{
		NoFill = 0,
		Red = 1,
		Yellow = 2,
		Green = 3,
		Blue = 4,
		White = 5,
		Orange = 6,
		Lime = 7
	}
}
