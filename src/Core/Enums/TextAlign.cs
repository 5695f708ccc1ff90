using System;
using System.ComponentModel;
using System.Drawing.Design;
using GalveDex.Core.Converters;

namespace GalveDex.Core.Enums
{
	/// <summary>
	/// Text alignment flags: one horizontal choice (left, right or center) combined with one
	/// vertical choice (top, bottom or baseline, which is drawn vertically centred). Left and top
	/// are zero; the other members are separate bits, e.g. TA_CENTER | TA_BASELINE = 10.
	/// Stored as a number in the XML.
	/// </summary>
	[Serializable]
	[Flags]
	[TypeConverter(typeof(TextAlignConverter))]
	[Editor(typeof(GalveDex.GUI.Editors.TextAlignEditor.TextAlignEditor), typeof(UITypeEditor))]
	public enum TextAlign : uint
	{
		[SRDescription("TextAlignPicker_Left")]
		TA_LEFT = 0,

		[SRDescription("TextAlignPicker_Top")]
		TA_TOP = 0,

		[SRDescription("TextAlignPicker_Right")]
		TA_RIGHT = 1,

		[SRDescription("TextAlignPicker_HorizontalCenter")]
		TA_CENTER = 2,

		[SRDescription("TextAlignPicker_Bottom")]
		TA_BOTTOM = 4,

		[SRDescription("TextAlignPicker_VerticalCenter")]
		TA_BASELINE = 8
	}
}
