/*
 * Paints a "listcheck" item as a black area showing its translation or placeholder lines. It uses
 * TextFont and a 200 by 200 default box. When NeedSize() is true, it covers the parent dialog from
 * one MidTextFont line down.
 */
using System;
using System.Xml;
using System.Drawing;
using GalveDex.Core;

namespace GalveDex.Dialogs.Items
{
	internal class ListCheckItem : BaseItem
	{
		public const string xmlTag = "listcheck";

		public ListCheckItem(Dialog parent, XmlNode node, bool setDefaults)
			: base(parent, node)
		{
			TextFont = DialogsGlobals.TextFont;
			if (setDefaults)
				Box = new CRect(Box.Left, Box.Top, Box.Left + 200, Box.Top + 200);
		}

		protected override void SetBounds(CRect rect)
		{
			if (NeedSize()) {
				// A dialog top of 0 still leaves a MidTextFont line above the list, because the
				// larger of the two values wins.
				int top = Math.Max((int)DialogsGlobals.MidTextFont.GetHeight(), ParentDialog.Box.Top);
				Bounds = new Rectangle(ParentDialog.Box.Left, top, ParentDialog.Box.Width, ParentDialog.Box.Bottom - top);
			} else
				Bounds = rect.ToRectangle();
		}

		protected override void OnPaint(Graphics g)
		{
			g.FillRectangle(Brushes.Black, Bounds);
			// With no translation, the preview shows two sample check-list lines and an ellipsis,
			// not the item name.
			g.DrawString(Translation == null ? "check list item 1\r\ncheck list item 2\r\n..." : Translation, TextFont, Brushes.White, Bounds);
		}
	}
}
