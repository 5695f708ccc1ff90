/*
 * Paints a "listmenu" item as a black area showing its translation or placeholder menu lines. It
 * uses TextFont and a 200 by 200 default box. When NeedSize() is true, it covers the parent dialog
 * from one MidTextFont line down.
 */
using System;
using System.Xml;
using System.Drawing;
using GalveDex.Core;

namespace GalveDex.Dialogs.Items
{
	internal class ListMenuItem : BaseItem
	{
		public const string xmlTag = "listmenu";

		public ListMenuItem(Dialog parent, XmlNode node, bool setDefaults)
			: base(parent, node)
		{
			TextFont = DialogsGlobals.TextFont;
			if (setDefaults)
				Box = new CRect(Box.Left, Box.Top, Box.Left + 200, Box.Top + 200);
		}

		protected override void SetBounds(CRect rect)
		{
			if (NeedSize()) {
				// The top is the larger of one MidTextFont line height and the dialog's top, and
				// the height runs from there to the dialog bottom.
				int top = Math.Max((int)DialogsGlobals.MidTextFont.GetHeight(), ParentDialog.Box.Top);
				Bounds = new Rectangle(ParentDialog.Box.Left, top, ParentDialog.Box.Width, ParentDialog.Box.Bottom - top);
			} else
				Bounds = rect.ToRectangle();
		}

		protected override void OnPaint(Graphics g)
		{
			g.FillRectangle(Brushes.Black, Bounds);
			g.DrawString(Translation == null ? "menu list item 1\r\nmenu list item 2\r\n..." : Translation, TextFont, Brushes.White, Bounds);
		}
	}
}
