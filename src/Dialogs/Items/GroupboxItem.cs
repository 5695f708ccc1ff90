/*
 * Paints a "groupbox" item as a white rounded frame with its title laid over the top edge, in
 * MinTextFont, with a 200 by 200 default box.
 */
using System;
using System.Xml;
using System.Drawing;
using System.Windows.Forms;
using GalveDex.Core;

namespace GalveDex.Dialogs.Items
{
	internal class GroupboxItem : BaseItem
	{
		public const string xmlTag = "groupbox";

		private Pen borderPen = new Pen(Color.White, 1) { Alignment = System.Drawing.Drawing2D.PenAlignment.Inset };

		public GroupboxItem(Dialog parent, XmlNode node, bool setDefaults)
			: base(parent, node)
		{
			TextFont = DialogsGlobals.MinTextFont;
			if (setDefaults)
				Box = new CRect(Box.Left, Box.Top, Box.Left + 200, Box.Top + 200);
		}

		protected override void OnPaint(Graphics g)
		{
			// The canvas has to be pointed at this Graphics before its RoundRect draws anything
			// here.
			m_canvas.SetSurface(g);

			CRect r = new CRect(Bounds);
			// Lowering the frame's top by half the font height makes the frame line run through
			// the middle of the title.
			r.Top += Convert.ToInt32(TextFont.GetHeight() / 2);
			// Pulling bottom and right in by one keeps the outline inside Bounds, whose Right and
			// Bottom lie one pixel past the area.
			r.Bottom -= 1;
			r.Right -= 1;

			m_canvas.SetBrushColor(Globals.COLOR_TRANSPARENT);
			m_canvas.SetPenColor(Globals.COLOR_WHITE);
			m_canvas.RoundRect(r.ToRectangle(), 4);


			string title = Translation == null ? ItemName : Translation;
			Size titleSize = TextRenderer.MeasureText(title, TextFont);
			Point pt = new Point(Bounds.Left + 10, Bounds.Top);

			// The black patch, sized to the measured title, blanks out the frame line behind the
			// text.
			g.FillRectangle(Brushes.Black, pt.X, pt.Y, titleSize.Width, titleSize.Height);
			g.DrawString(title, TextFont, Brushes.White, pt);
		}
	}
}
