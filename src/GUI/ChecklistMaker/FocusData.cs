using System;

namespace GalveDex.GUI.ChecklistMaker
{
	#region TextBoxUsage
	/// <summary>
	/// Which text box of a CheckItemControl an event comes from
	/// </summary>
	public enum TextBoxUsage
	{
		None,
		/// <summary>The title box</summary>
		Left,
		/// <summary>The data box</summary>
		Right
	}
	#endregion

	#region FocusData
	/// <summary>
	/// Event data of a CheckItemControl: the text box that got the focus or the pasted text
	/// </summary>
	public class FocusData : EventArgs
	{
		public FocusData( TextBoxUsage usage )
		{ Usage = usage; }

		public TextBoxUsage Usage { get; private set; }
	}
	#endregion
}
