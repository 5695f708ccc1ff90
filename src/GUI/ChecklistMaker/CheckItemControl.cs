using System;
using System.Drawing;
using System.Windows.Forms;
using GalveDex.Core.Enums;
using GalveDex.GUI.Drawing;
using GalveDex.Symbols;

namespace GalveDex.GUI.ChecklistMaker
{
	#region CheckItemControl
	/// <summary>
	/// One row of a ChecklistTable: a title box and a data box on the row background, laid out
	/// as the CheckItemSym draws them. The sym takes the text typed into the boxes and follows
	/// the bounds of the row.
	/// </summary>
	public class CheckItemControl : Control
	{
		CheckItemSym sym;
		private CheckLabelBox titleBox;
		private CheckLabelBox dataBox;
		// The box that had the focus last; SetActiveFontFlags and SetActiveFontColor act on it
		TextBoxUsage activeUsage = TextBoxUsage.Left;

		public event EventHandler<FocusData> FocusChanged;
		public event EventHandler<FocusData> TextPasted;

		public CheckItemControl( CheckItemSym sym )
		{
			InitializeComponent();
			AssignNewSym( sym );
		}

		public CheckItemSym Sym { get { return sym; } }

		public void AssignNewSym( CheckItemSym newSym )
		{
			sym = newSym;
			SyncStyle();
			SyncLayout();
		}

		/// <summary>
		/// Colours, fonts and texts of the boxes from the sym
		/// </summary>
		public void SyncStyle()
		{
			BackColor = sym.BackgroundColor;
			SyncBox( titleBox, sym.TitleText, sym.TitleFlags, sym.TitleColor );
			SyncBox( dataBox, sym.DataText, sym.DataFlags, sym.DataColor );
		}

		private void SyncBox( CheckLabelBox box, string text, FontFlags flags, Color color )
		{
			FontStyle style = Checklist.ConvertFlagsToStyle( flags );
			// a new font only when size or style differ, so repeated syncs change nothing
			if( box.Font.Unit != GraphicsUnit.Pixel || box.Font.Size != sym.FontSize || box.Font.Style != style )
				box.Font = new Font( CCanvas.GetFont( sym.FontSize ), style );
			box.BackColor = sym.BackgroundColor;
			box.ForeColor = color;
			if( box.Text != ( text ?? "" ) ) box.Text = text;
		}

		/// <summary>
		/// Height from the font; title box up to Split percent of the row, data box after it, each
		/// aligned by the sym's Aligns bits. The sym takes the bounds of the row.
		/// </summary>
		public void SyncLayout()
		{
			int aligns = (int)sym.Aligns;
			titleBox.TextAlign = ( ( aligns & CheckItemSym.DTA_LEFT_MASK ) == 0 ) ? HorizontalAlignment.Left : HorizontalAlignment.Right;
			dataBox.TextAlign = ( ( aligns & CheckItemSym.DTA_RIGHT_MASK ) == 0 ) ? HorizontalAlignment.Left : HorizontalAlignment.Right;
			Height = Padding.Vertical + titleBox.Height + 4;
			int width = Width - Padding.Horizontal;
			int split = width * sym.Split / 100;
			titleBox.SetBounds( Padding.Left + 2, Padding.Top + 2, Math.Max( split - 3, 1 ), titleBox.Height );
			dataBox.SetBounds( Padding.Left + split + 1, Padding.Top + 2, Math.Max( width - split - 3, 1 ), dataBox.Height );
			sym.SetBounds( Left, Top, Width, Height );
		}

		public void PasteTitleText( string text )
		{ titleBox.Text = text; }

		public void PasteDataText( string text )
		{ dataBox.Text = text; }

		public void SetActiveFontFlags( FontFlags flags )
		{
			if( activeUsage == TextBoxUsage.Right ) sym.DataFlags = flags;
			else                                    sym.TitleFlags = flags;
			SyncStyle();
			SyncLayout();
		}

		public void SetActiveFontColor( Color color )
		{
			if( activeUsage == TextBoxUsage.Right ) sym.DataColor = color;
			else                                    sym.TitleColor = color;
			SyncStyle();
		}

		public int FontSize
		{
			set
			{
				sym.FontSize = value;
				SyncStyle();
				SyncLayout();
			}
		}

		public Color RowBackgroundColor
		{
			get { return sym.BackgroundColor; }
			set
			{
				sym.BackgroundColor = value;
				SyncStyle();
			}
		}

		public Color BorderColor
		{
			get { return sym.BorderColor; }
			set
			{
				sym.BorderColor = value;
				Invalidate();
			}
		}

		protected override void OnLocationChanged( EventArgs e )
		{
			base.OnLocationChanged( e );
			sym.SetBounds( Left, Top, Width, Height );
		}

		protected override void OnPaint( PaintEventArgs e )
		{
			// The table changes Split and Aligns (and ChecklistDialog whole rows) on the sym and
			// only repaints the row, so the boxes follow the sym here.
			SyncStyle();
			SyncLayout();
			base.OnPaint( e );
			using( Pen pen = new Pen( sym.BorderColor ) )
				e.Graphics.DrawRectangle( pen, 0, 0, Width - 1, Height - 1 );
		}

		private void Box_Enter( object sender, EventArgs e )
		{
			activeUsage = ( sender == titleBox ) ? TextBoxUsage.Left : TextBoxUsage.Right;
			if( FocusChanged != null ) FocusChanged( this, new FocusData( activeUsage ) );
		}

		private void Box_TextPasted( object sender, EventArgs e )
		{
			if( TextPasted != null )
				TextPasted( this, new FocusData( ( sender == titleBox ) ? TextBoxUsage.Left : TextBoxUsage.Right ) );
		}

		private void titleBox_TextChanged( object sender, EventArgs e )
		{ sym.TitleText = titleBox.Text; }

		private void dataBox_TextChanged( object sender, EventArgs e )
		{ sym.DataText = dataBox.Text; }

		private void InitializeComponent()
		{
			this.titleBox = new CheckLabelBox();
			this.dataBox = new CheckLabelBox();
			this.SuspendLayout();
			// 
			// titleBox
			// 
			this.titleBox.Name = "titleBox";
			this.titleBox.TabIndex = 0;
			this.titleBox.Enter += new EventHandler( this.Box_Enter );
			this.titleBox.TextPasted += new EventHandler( this.Box_TextPasted );
			this.titleBox.TextChanged += new EventHandler( this.titleBox_TextChanged );
			// 
			// dataBox
			// 
			this.dataBox.Name = "dataBox";
			this.dataBox.TabIndex = 1;
			this.dataBox.Enter += new EventHandler( this.Box_Enter );
			this.dataBox.TextPasted += new EventHandler( this.Box_TextPasted );
			this.dataBox.TextChanged += new EventHandler( this.dataBox_TextChanged );
			// 
			// CheckItemControl
			// 
			this.SetStyle( ControlStyles.SupportsTransparentBackColor, true );
			// Tab goes from the data box straight to the title box of the next row
			this.SetStyle( ControlStyles.Selectable, false );
			this.Controls.Add( this.titleBox );
			this.Controls.Add( this.dataBox );
			this.Name = "CheckItemControl";
			this.ResumeLayout( false );
		}
	}
	#endregion
}
