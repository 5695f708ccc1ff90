/*
 * Builds a checklist editor: a fixed grid of 50 rows, each pairing a title text box and a data
 * text box, sized to the device screen. Each row reports focus changes and pastes to
 * ChecklistTable. ChecklistTable tracks the active row and side, shows or hides its row-specific
 * properties in a property grid to match, spreads multi-line clipboard text over the following
 * rows, and applies layout settings to every row. MakeSymbols returns the row symbols up to the
 * last one with text among the rows that fit on screen. Checklist holds static converters between
 * WinForms and canvas alignment, font flags and colours.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using GalveDex.Core;
using GalveDex.Core.Converters;
using GalveDex.Core.Enums;
using GalveDex.GUI.Drawing;
using GalveDex.GUI.Editors.ColorEditor;
using GalveDex.GUI.Transparent;
using GalveDex.Symbols;
using GalveDex.Symbols.Base;
using GalveDex.XML.Structure.Base;

namespace GalveDex.GUI.ChecklistMaker
{
	#region CheckLabelBox
	/// <summary>
	/// A TextBox that raises an event when the user pastes some text into it
	/// </summary>
	public class CheckLabelBox : TextBox
	{
		/// <summary>
		/// Window message code for a paste request.
		/// </summary>
		private const int WM_PASTE = 0x0302;

		public CheckLabelBox()
		{ 
			SetStyle( ControlStyles.SupportsTransparentBackColor, true );
			BorderStyle = BorderStyle.None;
		}

		public event EventHandler TextPasted;
		private void OnPaste( EventArgs e )
		{ if( TextPasted != null ) TextPasted( this, e ); }

		/// <summary>
		/// Returning true consumes the key, so the box never pastes on its own and the owner
		/// receives only the TextPasted event.
		/// </summary>
		protected override bool ProcessCmdKey( ref Message msg, Keys keyData )
		{
			// Mono's TextBox pastes these keys itself, without a WM_PASTE
			if( keyData == ( Keys.Control | Keys.V ) || keyData == ( Keys.Shift | Keys.Insert ) )
			{
				OnPaste( EventArgs.Empty );
				return true;
			}
			return base.ProcessCmdKey( ref msg, keyData );
		}

		/// <summary>
		/// A WM_PASTE is not passed to the base control, so the default paste is suppressed here
		/// too and TextPasted is raised instead.
		/// </summary>
		protected override void WndProc( ref Message m )
		{
			switch( m.Msg )
			{
				case WM_PASTE: // intercept paste text command
					OnPaste( EventArgs.Empty );
					break;
				default: // pass other messages onto the TextBox control
					base.WndProc( ref m );
					break;
			}
		}
	}
	#endregion

	#region ChecklistTable
	/// <summary>
	/// A TableLayoutPanel containing 50 maximum CheckItem controls.
	/// </summary>
	public class ChecklistTable : TableLayoutPanel, IPropertyFilter
	{
		PageBase Page;
		Size ScreenSize;

		#region Properties
		/// <summary>
		/// Default row font size, taken from the device's button text size.
		/// </summary>
		int getDefaultFontSize()
		{ return Page.Parent.Parent.Device.GUI_TEXT_BTNSIZE; }

		/// <summary>
		/// Tells the Active Label properties whether to read and write the title side or the data
		/// side of the active row.
		/// </summary>
		bool activeIsTitle = false;
		public event EventHandler ActiveChanged;
		private void    OnActiveChanged()
		{ if( ActiveChanged != null ) ActiveChanged( this, EventArgs.Empty ); }
		int verticalSpace = 4;
		int horizontalSpace = 6;
		bool verticalGaps = false;
		int nextUniqueId = 0;
		int split = 50;
		DuoTextAlign aligns = DuoTextAlign.Side;
		CheckItemControl active = null;
		int fontSize;
		/// <summary>
		/// Property visibility changes only when moving between having no active row and having
		/// one. Losing the active row hides the toggle properties, gaining one shows them, and a
		/// switch from one row to another leaves the list unchanged.
		/// </summary>
		private void SetActive( CheckItemControl activeNew, bool title )
		{
			bool isActiveOld = ( active == null );
			bool isActiveNew = ( activeNew == null );
			activeIsTitle = title;
			if( isActiveOld != isActiveNew )
			{
				if( isActiveNew )
				{
					foreach( string prop in toggleProperties )
						if( visibleProperties.Contains( prop ) )
							visibleProperties.Remove( prop );
				}
				else
				{
					foreach( string prop in toggleProperties )
						if( !visibleProperties.Contains( prop ) )
							visibleProperties.Add( prop );
				}
			}
			active = activeNew;
			OnActiveChanged();
		}

		string[] toggleProperties =
		{
			"FontSize", "BackgroundColor", "BorderColor",
			"ActiveFlags", "ActiveColor"
		};
		/// <summary>
		/// Property names exposed through VisibleProperties; the toggle names are added to or
		/// removed from this list by SetActive.
		/// </summary>
		ArrayList visibleProperties = new ArrayList()
		{
			"VerticalGaps", "VerticalSpace", "HorizontalSpace",
			"Split", "Aligns"
		};
		#endregion

		/// <summary>
		/// The table is pinned to the device screen size, so rows past the bottom edge are off
		/// screen and RowsVisible leaves them out. All 50 rows are created once, and ResetTable
		/// then gives each one a fresh symbol with the defaults.
		/// </summary>
		public ChecklistTable( PageBase page )
		{
			Page = page;
			ScreenSize = Page.Parent.Parent.Device.ScreenSize;
			// BackColor is a weird colour that I can't find out how to change
			this.BackColor = Checklist.Mix( Page == null ? Globals.COLOR_BLACK : Page.BackgroundColor.BackgroundColor, BackColor );
			// make columns, this is all TLP can do
			ColumnCount = 1;
			// populate and finish
			RowCount = 0;
			Width = ScreenSize.Width;
			Height = ScreenSize.Height;
			MaximumSize = ScreenSize;
			MinimumSize = ScreenSize;
			for( int i = 0; i < 50; i++ )
			{
				CheckItemControl item = new CheckItemControl( new CheckItemSym( Page ) );
				item.Sym.uniqueId = nextUniqueId++;
				item.Width = Width;
				item.FocusChanged += new EventHandler<FocusData>(item_FocusChanged);
				item.TextPasted += new EventHandler<FocusData>(item_TextPasted);
				Controls.Add( item, 0, i );
			}
			ResetTable();
		}

		/// <summary>
		/// Restores the table-wide layout defaults and replaces every row's symbol. Unique ids keep
		/// counting up from nextUniqueId, so ids are not reused after a reset: the first reset
		/// after construction assigns 50 to 99.
		/// </summary>
		public void ResetTable()
		{
			verticalSpace = 4;
			horizontalSpace = 6;
			verticalGaps = true;
			split = 50;
			aligns = DuoTextAlign.Side;
			fontSize = getDefaultFontSize();
			foreach( CheckItemControl item in Controls )
			{
				item.AssignNewSym( new CheckItemSym( Page ) );
				item.Sym.uniqueId = nextUniqueId++;
				item.Sym.Split = split;
				item.Sym.Aligns = aligns;
				item.Sym.FontSize = fontSize;
				item.Sym.BackgroundColor = Color.Black;
				item.Sym.BorderColor = Color.Transparent;
				item.Sym.TitleText = "";
				item.Sym.TitleFlags = FontFlags.FF_SMOOTH;
				item.Sym.TitleColor = Color.White;
				item.Sym.DataText = "";
				item.Sym.DataFlags = FontFlags.FF_SMOOTH;
				item.Sym.DataColor = Color.White;
				item.SyncStyle();
				item.SyncLayout();
			}
			// Run after the rows are reset so margins, padding and widths match the restored
			// spacing.
			ApplySpacing();
		}


		/// <summary>
		/// Called when mouse has clicked on one of the CheckItem's text boxes
		/// </summary>
		private void item_FocusChanged( object sender, FocusData e )
		{
			switch( e.Usage )
			{
				case TextBoxUsage.Left: // set LHS active
					SetActive( sender as CheckItemControl, true );
					break;
				case TextBoxUsage.Right: // set RHS active
					SetActive( sender as CheckItemControl, false );
					break;
				default: // set inactive
					SetActive( null, false );
					break;
			}
		}
		
		/// <summary>
		/// Only pastes into a title or data box count. The sender's index is searched for among the
		/// visible rows only, so a row past the screen edge pastes nothing.
		/// </summary>
		private void item_TextPasted( object sender, FocusData e )
		{
			if( sender == null || e.Usage != TextBoxUsage.Left && e.Usage != TextBoxUsage.Right )
				return;
			for( int lines = RowsVisible, i = 0; i < lines; i++ )
			{
				CheckItemControl item = Controls[i] as CheckItemControl;
				if( item == sender )
				{
					Paste( i, e.Usage == TextBoxUsage.Left );
					break;
				}
			}
		}
		
		/// <summary>
		/// Fill each CheckItem in order from the clipboard,
		/// starting with the one the mouse used to select focus
		/// </summary>
		/// <param name="index">Which row to begin at</param>
		/// <param name="left">Title or data text box?</param>
		private void Paste( int index, bool left )
		{
			// Splits on CRLF or LF and writes one line per row, going down from index, until the
			// visible rows or the lines run out. For example, three lines pasted at row 8 with 10
			// visible rows fill rows 8 and 9 and drop the third line.
			int visibleRows = RowsVisible;
			string text = Clipboard.GetText();
			string[] array = text.Split( new string[] { "\r\n", "\n" }, StringSplitOptions.None );
			for( int j = 0, array_length = array.Length, i = index;
			         ( i < visibleRows && j < array_length );
			         i++ )
			{
				CheckItemControl item = Controls[i] as CheckItemControl;
				if( item != null )
				{
					if( left ) item.PasteTitleText( array[j] );
					else       item.PasteDataText( array[j] );
					// Advances to the next line only after a row takes it, so a row that is not a
					// CheckItemControl does not use up a line.
					j++;
					item.Invalidate();
				}
			}
		}

		/// <summary>
		/// How many rows are visible on the screen?
		/// </summary>
		public int RowsVisible
		{ get {
			// Counts rows from the top and stops at the first whose top edge is at or below the
			// screen height. With a screen height of 240, a row starting at 240 ends the count.
			int count = 0;
			foreach( Control ctrl in Controls )
			{
				// has the item dropped off the bottom of the screen?
				if( !(ScreenSize.Height > ctrl.Bounds.Top) ) break;
				count++;
			}
			return count;
		} }

		/// <summary>
		/// Walks back from the last visible row to trim trailing rows with no title and no data
		/// text, then returns every symbol before that point in order. Blank rows in between are
		/// kept. With 10 visible rows where only rows 0 and 3 have text, rows 0 to 3 are returned.
		/// </summary>
		public List<NavSym> MakeSymbols()
		{
			List<NavSym> csis = new List<NavSym>();
			int end = RowsVisible;
			int i = end;
			while( i-- > 0 )
			{
				CheckItemControl item = Controls[i] as CheckItemControl;
				if( item != null &&
					( !string.IsNullOrEmpty( item.Sym.TitleText ) ||
					  !string.IsNullOrEmpty( item.Sym.DataText  ) ) )
						break;
				end = i;
			}
			for( i = 0; i < end; i++ )
			{
				CheckItemControl item = Controls[i] as CheckItemControl;
				if( item != null ) csis.Add( item.Sym );
			}
			return csis;
		}
		
		/// <summary>
		/// Change the look of the table
		/// </summary>
		private void ApplySpacing()
		{
			Padding paddingInner;
			Padding paddingOuter;
			// With gaps, each row gets verticalSpace of bottom margin below it and the table gets
			// the same space at its top.
			if( verticalGaps )
			{
				// adjust table accordingly
				Padding = new Padding( horizontalSpace, verticalSpace, horizontalSpace, 0 );
				paddingInner = new Padding( 0, 0, 0, verticalSpace );
				paddingOuter = new Padding();
			}
			else
			{
				// split verticalSpace between the others
				int first = verticalSpace / 2;
				int second = verticalSpace - first;
				Padding = new Padding( horizontalSpace, second, horizontalSpace, 0 );
				paddingInner = new Padding();
				paddingOuter = new Padding( 0, second, 0, first );
			}
			// adjust each control accordingly
			int width = ScreenSize.Width - ( Padding.Left + Padding.Right );
			foreach( Control ctrl in Controls )
			{
				ctrl.Margin = paddingInner;
				ctrl.Padding = paddingOuter;
				ctrl.Width = width;
				// SyncLayout is called after the new padding and width are set, so each row lays
				// out its boxes with the new sizes.
				if( ctrl is CheckItemControl ) ((CheckItemControl)ctrl).SyncLayout();
			}
		}

		#region Column Layout Properties
		[DisplayName("Vertical Gaps")]
		[Category("Layout")]
		[TypeConverter(typeof(YesNoConverter))]
		public bool VerticalGaps
		{
			get { return verticalGaps; }
			set
			{
				verticalGaps = value;
				ApplySpacing();
			}
		}
		
		[DisplayName("Vertical Space")]
		[Category("Layout")]
		public int VerticalSpace
		{
			get { return verticalSpace; }
			set
			{
				verticalSpace = value;
				ApplySpacing();
			}
		}
		
		[Category("Layout")]
		[DisplayName("Horizontal Space")]
		public int HorizontalSpace
		{
			get { return horizontalSpace; }
			set
			{
				horizontalSpace = value;
				ApplySpacing();
			}
		}
		
		[DisplayName("Split at [%]")]
		[Category("Layout")]
		public int Split
		{
			get { return split; }
			set
			{
				// Changing the value pushes it into every row's symbol and repaints; setting the
				// same value again does nothing.
				if( split == value ) return;
				split = value;
				foreach( CheckItemControl item in Controls )
				{
					item.Sym.Split = split;
					item.Invalidate();
				}
			}
		}
		
		[DisplayName("Text Aligns")]
		[Category("Layout")]
		public DuoTextAlign Aligns
		{
			get { return aligns; }
			set
			{
				if( aligns == value ) return;
				aligns = value;
				foreach( CheckItemControl item in Controls )
				{
					item.Sym.Aligns = aligns;
					item.Invalidate();
				}
			}
		}
		#endregion

		#region Active Label Properties
		[Category("Active Label")]
		[DisplayName("Text Flags")]
		public FontFlags ActiveFlags
		{
			get
			{
				// With no active row, this shows normal flags and setting it is ignored; otherwise
				// it reads the title or data flags, depending on which side was clicked.
				return ( active == null ) ? FontFlags.FF_NORMAL
					: ( activeIsTitle ? active.Sym.TitleFlags : active.Sym.DataFlags );
			}
			set { if( active != null ) active.SetActiveFontFlags( value ); }
		}

		[Category("Active Label")]
		[DisplayName("Text Color")]
		[Editor( typeof( CustomColorEditor ), typeof( System.Drawing.Design.UITypeEditor ) )]
		public Color ActiveColor
		{
			get
			{
				return ( active == null ) ? Color.Transparent
					: ( activeIsTitle ? active.Sym.TitleColor : active.Sym.DataColor );
			}
			set { if( active != null ) active.SetActiveFontColor( value ); }
		}
		#endregion

		#region General Label Properties
		[Category("Layout")]
		[DisplayName("Font Size")]
		[TypeConverter(typeof(FontSizeConverter))]
		public int FontSize
		{
			get { return fontSize; }
			set
			{
				// Applies to every row, not just the active one, and unlike Split it has no check
				// for an unchanged value.
				fontSize = value;
				foreach( CheckItemControl item in Controls )
					item.FontSize = fontSize;
			}
		}
		#endregion

		#region Protection, frame and background properties
		[DisplayName("Background")]
		[Category("Row")]
		[Editor(typeof(CustomColorEditor), typeof(System.Drawing.Design.UITypeEditor))]
		public Color BackgroundColor
		{
			// Reads and writes the active row only; with no active row, the getter shows black.
			get { return ( active == null ) ? Color.Black : active.RowBackgroundColor; }
			set { if( active != null ) active.RowBackgroundColor = value; }
		}

		[Category("Row")]
		[Editor(typeof(CustomColorEditor), typeof(System.Drawing.Design.UITypeEditor))]
		[DisplayName("Border")]
		public Color BorderColor
		{
			get { return ( active == null ) ? Color.Black : active.BorderColor; }
			set { if( active != null ) active.BorderColor = value; }
		}
		#endregion

		/// <summary>
		/// Part of IPropertyFilter; the table has no owning panel to report.
		/// </summary>
		public TPanel Parent { get { return null; } }
		/// <summary>
		/// The live list that SetActive edits, so a property grid reading it sees the current set
		/// of properties.
		/// </summary>
		public ArrayList VisibleProperties { get { return visibleProperties; } }
	}
	#endregion

	#region Helpers
	public class Checklist
	{
		/// <summary>
		/// Any alignment not listed, and Left, maps to baseline alone; Right and Center also add
		/// their horizontal flag.
		/// </summary>
		public static TextAlign ConvertAlignment( HorizontalAlignment a )
		{
			switch( a )
			{
				default:
				case HorizontalAlignment.Left:
					return TextAlign.TA_BASELINE;
				case HorizontalAlignment.Right:
					return TextAlign.TA_RIGHT | TextAlign.TA_BASELINE;
				case HorizontalAlignment.Center:
					return TextAlign.TA_CENTER | TextAlign.TA_BASELINE;
			}
		}
		public static HorizontalAlignment ConvertAlignment( TextAlign a )
		{
			// Only the right and center bits are looked at, so vertical flags such as baseline do
			// not affect the result; any other combination maps to Left.
			switch( a & ( TextAlign.TA_RIGHT | TextAlign.TA_CENTER ) )
			{
				default:
				case TextAlign.TA_LEFT:
					return HorizontalAlignment.Left;
				case TextAlign.TA_RIGHT:
					return HorizontalAlignment.Right;
				case TextAlign.TA_CENTER:
					return HorizontalAlignment.Center;
			}
		}

		/// <summary>
		/// Only italic, bold and underline carry over; other flags such as FF_SMOOTH have no
		/// FontStyle equivalent and are dropped.
		/// </summary>
		public static FontStyle ConvertFlagsToStyle( FontFlags ff )
		{
			FontStyle ret = FontStyle.Regular;
			if( ( ff & FontFlags.FF_ITALIC    ) == FontFlags.FF_ITALIC    ) ret |= FontStyle.Italic;
			if( ( ff & FontFlags.FF_BOLD      ) == FontFlags.FF_BOLD      ) ret |= FontStyle.Bold;
			if( ( ff & FontFlags.FF_UNDERLINE ) == FontFlags.FF_UNDERLINE ) ret |= FontStyle.Underline;
			return ret;
		}

		/// <summary>
		/// Averages each RGB channel and truncates, so 255 and 0 give 127. Alpha is not used, and
		/// the result is always fully opaque.
		/// </summary>
		public static Color Mix( Color c1, Color c2 )
		{
			byte r = (byte)( (double)c1.R * 0.5 + (double)c2.R * 0.5 );
			byte g = (byte)( (double)c1.G * 0.5 + (double)c2.G * 0.5 );
			byte b = (byte)( (double)c1.B * 0.5 + (double)c2.B * 0.5 );
			return Color.FromArgb( r, g, b );
		}
	}
	#endregion
}
