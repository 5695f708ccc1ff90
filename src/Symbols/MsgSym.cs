/*
 * Previews an on-screen message box: a sample text and background chosen through MsgExample, and a
 * box that grows down, up or from the middle of the symbol's area, with an optional side column
 * painted by a PflauSym. The constructor covers the whole device screen when the page chain leads
 * to a device. OnPaint measures the wrapped text, sizes the box to it, and draws a double frame,
 * the texts and then the side symbol. WriteXml leaves out whatever only restates full-screen
 * bounds and the Down direction.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Xml;
using System.Drawing.Design;
using System.Drawing.Drawing2D;

using GalveDex.Core;
using GalveDex.Core.Converters;
using GalveDex.Core.Enums;
using GalveDex.GUI.Editors;
using GalveDex.GUI.Drawing;
using GalveDex.Symbols.Base;
using GalveDex.XML.Structure.Base;

namespace GalveDex.Symbols
{
	[Serializable]
	public class MsgSym : NavSym
	{
		#region Public methods and properties

		public enum MessageExample
		{
			Warning,
			Critical,
			Info,
		}

		public enum MessageExpandDir
		{
			Down,
			Up,
			Vertical,
		}

		[Category("Layout")]
		[DisplayName("Expand direction")]
		[Browsable(true)]
		public MessageExpandDir ExpandDir
		{
			get { return m_expandDir; }
			// The setter stores the value and repaints directly rather than going through
			// SetProperty.
			set { m_expandDir = value; Invalidate(); }
		}

		[Category("Preview")]
		[Browsable(true)]
		[DisplayName("Message")]
		public MessageExample MsgExample
		{
			get { return msgExample; }
			set {
				// The switch assigns the field and branches on it; any other value falls to the
				// Critical sample. Each background has alpha 223.
				switch ( msgExample = value ) {
					case MessageExample.Warning:
						m_csText1 = "No response from vario unit";
						m_csText2 = "";
						m_clrBackGround = Color.FromArgb( 223, Core.Globals.COLOR_LIGHTORANGE );
						break;
					case MessageExample.Info:
						m_csText1 = "Flight will finish";
						m_csText2 = "in 10 sec";
						m_clrBackGround = Color.FromArgb( 223, Core.Globals.COLOR_WHITE );
						break;
					default:
					case MessageExample.Critical:
						m_csText1 = "Available space on disk is too low! Please see what you can remove: old flights, big cupx files, raster maps...";
						m_csText2 = "";
						m_clrBackGround = Color.FromArgb( 223, Core.Globals.COLOR_RED );
						break;
				}
				
				Invalidate();
			}
		}

		[Category("Preview")]
		[Browsable(true)]
		[DisplayName("Show Pflau")]
		[TypeConverter( typeof(YesNoConverter) )]
		public bool ShowPflau
		{
			get { return showPflau; }
			set { showPflau = value; Invalidate(); }
		}

		#endregion

		#region Private fields

		private MessageExample msgExample = MessageExample.Warning;

		private Color m_clrBackGround;

		private string
			m_csText1,
			m_csText2;

		private MessageExpandDir
			m_expandDir;

		private int m_iLeftOffset;

		private bool showPflau;

		#endregion

		public MsgSym(PageBase parentPage) : base(parentPage, false, 0, 0, 320, 10)
		{
			visibleProperties.Clear();
			visibleProperties.AddRange(new string[] { "Location",  "Size", "ExpandDir", "MsgExample", "ShowPflau" });

			// Setting the property fills in the texts and background that OnPaint uses.
			MsgExample = MessageExample.Warning;
			multipleAllowed = true;

			if ( Device != null )
				MinimumSize = new Size( 200, Device.GUI_TEXT_MIDSIZE + 8 );
			else
				MinimumSize = new Size( 200, 15 );

			m_iLeftOffset = 0;

			// Each link of the chain is checked before the screen size is read. Without a device
			// the base size of 320x10 stays.
			if (parentPage != null   &&   parentPage.Parent != null   &&   parentPage.Parent.Parent != null   &&   parentPage.Parent.Parent.Device != null) {
				SetBounds(	0, 0, parentPage.Parent.Parent.Device.ScreenSize.Width,  parentPage.Parent.Parent.Device.ScreenSize.Height);
			}
		}

		protected internal override Base.Style GetParentStyle()
		{
			return  null;
		}

		public override void ReadXml(XmlReader reader)
		{
			if ( reader.IsEmptyElement )
				return;

			reader.MoveToContent();
			ReadBaseAttr( reader );

			m_expandDir = Core.Tools.ReadEnumAttrDef<MessageExpandDir>( reader, "dir", m_expandDir );
		}

		public override void WriteXml(XmlWriter writer)
		{
			bool process = true;
			if (Device != null) {
				// process is false only when the symbol covers the whole screen from the origin.
				// Without a device, the bounds are always written.
				process = Device.ScreenSize != Bounds.Size || Bounds.Left != 0 || Bounds.Top != 0;
			}

			// With full-screen bounds and direction Down, nothing is written. With full-screen
			// bounds and another direction, only dir is written.
			if (process  ||  ExpandDir != MessageExpandDir.Down) {
				writer.WriteStartElement( "msgsym" );
				if (process)
					WriteBaseAttr( writer );

				writer.WriteAttributeString("dir", ((int)m_expandDir).ToString());
				writer.WriteEndElement();
			}
		}

		public override string ToString()
		{
			return "Messages";
		}

		/// <summary>
		/// Builds the same box as OnPaint, but sizes the text with GetTextExtent instead of wrapped
		/// MeasureString heights.
		/// </summary>
		private CRect CalculateBounds()
		{
			m_canvas.SetFont( new Font( Core.LXFontLoader.pfc.Families[ 0 ], Device.GUI_TEXT_MIDSIZE, GraphicsUnit.Pixel ) );
			int iHeight = 0;
			CRect boundsText;
			CRect boundsClient = new CRect( Bounds );
			boundsClient.Left += m_iLeftOffset;

			if( !string.IsNullOrEmpty( m_csText2 ) ) {
				boundsText = new CRect( boundsClient.ToRectangle() );
				boundsText.InflateRect( -4, -4 );
				iHeight += m_canvas.GetTextExtent( m_csText2 ).Height;
			}

			if( !string.IsNullOrEmpty( m_csText1 ) ) {
				boundsText = new CRect( boundsClient.ToRectangle() );
				boundsText.InflateRect( -4, -4 );
				iHeight += m_canvas.GetTextExtent( m_csText1 ).Height;
			}

			iHeight += 8;

			boundsText = boundsClient;
            switch (m_expandDir)
            {
                default:
                case MessageExpandDir.Down:
                    boundsText.Bottom = boundsText.Top + iHeight;
                    break;
                case MessageExpandDir.Up:
                    boundsText.Top = boundsText.Bottom - iHeight;
                    break;
                case MessageExpandDir.Vertical:
                    boundsText.Top = (boundsText.Top + boundsText.Bottom - iHeight) / 2;
                    boundsText.Bottom = boundsText.Top + iHeight;
                    break;
            }

			return boundsText;
		}

		protected override void OnPaint( Graphics g )
		{
			if ( string.IsNullOrEmpty( m_csText1 )  &&  string.IsNullOrEmpty( m_csText2 ) )
				return;

			// With ShowPflau on, a quarter of the width is reserved at the left (80 of 320
			// pixels), and the text box starts after it.
			m_iLeftOffset = !showPflau ? 0 : Bounds.Width / 4;

			m_canvas.SetSurface( g );
			m_canvas.SetTextColor( Core.Globals.COLOR_BLACK );
			m_canvas.SetPenColor( Core.Globals.COLOR_BLACK );
			m_canvas.SetPenWidth( 1.9f );
			m_canvas.SetTextAlign( TextAlign.TA_CENTER );

			m_canvas.SetFont( new Font( Core.LXFontLoader.pfc.Families[ 0 ], Device.GUI_TEXT_MIDSIZE, GraphicsUnit.Pixel ) );
			g.FillRectangle( new HatchBrush( HatchStyle.Percent50, Color.FromArgb( 64, 0, 0, 0 ), Color.FromArgb( 64, 255, 255, 255 ) ), Bounds );

			int iHeight = 0;
			int textY1 = 0;
			CRect boundsText;
			CRect boundsClient = new CRect( Bounds );
			boundsClient.Left += m_iLeftOffset;

			if (!String.IsNullOrEmpty( m_csText2 )) {
				boundsText = new CRect( boundsClient.ToRectangle() );
				boundsText.InflateRect( -4, -4 );
				// Heights are measured with the text wrapped to the box width minus 4 pixels on
				// each side, which is the area the text is drawn in.
				iHeight += (int)m_canvas.GetSurface().MeasureString( m_csText2, m_canvas.GetFont(), boundsText.Width ).Height;
			}

			if (!String.IsNullOrEmpty( m_csText1 )) {
				boundsText = new CRect( boundsClient.ToRectangle() );
				boundsText.InflateRect( -4, -4 );

				textY1 = (int)m_canvas.GetSurface().MeasureString( m_csText1, m_canvas.GetFont(), boundsText.Width ).Height;

				iHeight += textY1;
			}

			iHeight += 8;

			// Down anchors the box at the top, Up at the bottom, and Vertical centres it. For
			// example, a client area of 0..100 with iHeight 40 gives 30..70.
			switch (m_expandDir)
            {		// vertical
				default:
				case MessageExpandDir.Down:
					boundsText = new CRect( boundsClient.Left, boundsClient.Top, boundsClient.Right, boundsClient.Top + iHeight );
					break;
				case MessageExpandDir.Up:
					boundsText = new CRect( boundsClient.Left, boundsClient.Bottom - iHeight, boundsClient.Right, boundsClient.Bottom );
					break;
				case MessageExpandDir.Vertical:
					int top = (boundsClient.Top + boundsClient.Bottom - iHeight) / 2;
					boundsText = new CRect( boundsClient.Left, top, boundsClient.Right, top + iHeight );
					break;
			}

			m_canvas.FillSolidRect( boundsText.ToRectangle(), m_clrBackGround );

			m_canvas.SetBrushColor( Core.Globals.COLOR_TRANSPARENT );
			m_canvas.Rectangle( boundsText.ToRectangle() );

			// Two rectangles 1 pixel apart form a double frame. The further inset of 3 brings the
			// total to 4, the same inset used when measuring.
			boundsText.InflateRect( -1, -1 );
			m_canvas.Rectangle( boundsText.ToRectangle() );

			boundsText.InflateRect( -3, -3 );
			StringFormat sf = new StringFormat();
			sf.Alignment = StringAlignment.Center;

			if( !string.IsNullOrEmpty( m_csText1 ) ) {
				// The extra 1000 pixels of layout height stop the box height from clipping the
				// text.
				m_canvas.GetSurface().DrawString( m_csText1, m_canvas.GetFont(), Brushes.Black, new RectangleF( boundsText.Left, boundsText.Top, boundsText.Width, boundsText.Height + 1000 ), sf );
			}
			if( !string.IsNullOrEmpty( m_csText2 ) ) {
				// The second text starts below the first by the first text's measured height.
				m_canvas.GetSurface().DrawString( m_csText2, m_canvas.GetFont(), Brushes.Black, new RectangleF( boundsText.Left, boundsText.Top + textY1, boundsText.Width, boundsText.Height + 1000 ), sf );
			}

			if( showPflau ) {
				// Growing the box back by 4 restores its outer edges, so the side symbol shares
				// the box's top and height.
				boundsText.InflateRect( 4, 4 );
				Rectangle pflau = new Rectangle( Bounds.Left, boundsText.Top, m_iLeftOffset, boundsText.Height );

				PflauSym sym = new PflauSym( ParentPage );
				sym.SetBounds( pflau.Left, pflau.Top, pflau.Width, pflau.Height );
				sym.Paint( m_canvas.GetSurface() );
			}
		}

		protected override void OnSizeChanged( EventArgs e )
		{
			base.OnSizeChanged( e );
		}
	}
}
