/*
 * Draws a fixed 120 by 25 button as black rounded rectangle with centered text. The outline
 * appears only while the mouse is over it, and the text dims when the control is disabled. The
 * mouse enter and leave overrides flip the hover flag and invalidate, so OnPaint redraws with the
 * matching pen.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using GalveDex.Core;
using GalveDex.Core.Enums;
using GalveDex.GUI.Drawing;

namespace GalveDex.GUI.ActionReorder
{
	internal class DeviceButton : Control
	{
		bool  hover = false;
		public DeviceButton( string text )
		{
			Text = text;
			Width = 120;
			Height = 25;
			Cursor = Cursors.NoMoveVert;
		}
		
		protected override void OnMouseEnter( EventArgs e )
		{
			base.OnMouseEnter( e );
			hover = true;
			Invalidate();
		}

		protected override void OnMouseLeave( EventArgs e )
		{
			base.OnMouseLeave( e );
			hover = false;
			Invalidate();
		}

		protected override void OnPaint( PaintEventArgs pevent )
		{
			base.OnPaint( pevent );
			Rectangle area = new Rectangle( 0, 0, Width, Height );
			CCanvas c = new CCanvas( null );
			c.SetSurface( pevent.Graphics );
			c.SetBrushColor( Globals.COLOR_BLACK );
			if( Enabled )
			{
				// A transparent pen leaves the rounded rectangle without a visible outline, so the
				// frame shows only on hover.
				c.SetPenColor  ( ( hover ) ? Globals.COLOR_LIGHTGRAY : Globals.COLOR_TRANSPARENT );
				c.SetTextColor ( Globals.COLOR_WHITE );
			}
			else
			{
				c.SetPenColor  ( Globals.COLOR_TRANSPARENT );
				c.SetTextColor ( Globals.COLOR_DARKGRAY );
			}
			// The font is 6 pixels smaller than the control height, so 19 at the default height of
			// 25.
			c.SetFont          ( CCanvas.GetFont( Height - 6 ) );
			c.SetTextAlign     ( TextAlign.TA_CENTER | TextAlign.TA_BASELINE );
			c.RoundRect        ( area, 4 );
			c.ExtTextOut       ( false, area, Text );
		}
	}
}
