/*
 * Draws a line-width combobox preview: the rounded base box crossed by a 2 px white horizontal
 * line inset 8 px from each side.
 */
using System;
using System.Drawing;
using System.Xml;

namespace GalveDex.Dialogs.Items
{
	class ComboWidthItem : BaseItem
	{
		public const string xmlTag = "combowidth";

		public ComboWidthItem(Dialog parent, XmlNode node, bool setDefaults)
			: base(parent, node)
		{
		}

		// Draws a combobox
		protected override void OnPaint(Graphics g)
		{
			m_canvas.SetSurface(g);
			m_canvas.RoundRect(Bounds, 4);

			// For example, Box.Top 10 and height 30 give y 25.
			int centerLeft = Convert.ToInt32(Box.Top + Bounds.Height/2);
			g.DrawLine(new Pen(Brushes.White, 2), Bounds.Left + 8, centerLeft, Bounds.Right - 8, centerLeft);
		}
	}
}
