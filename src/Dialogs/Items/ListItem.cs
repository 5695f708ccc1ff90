/*
 * Paints a "list" item as a black area showing its translation or placeholder lines. It uses
 * TextFont and a 200 by 200 default box. When NeedSize() is true, it covers the parent dialog from
 * one MidTextFont line down.
 */
using System;
using System.Xml;
using System.Drawing;
using GalveDex.Core;

namespace GalveDex.Dialogs.Items
{
	internal class ListItem : BaseItem
	{
		public const string xmlTag = "list";

		public ListItem(Dialog parent, XmlNode node, bool setDefaults)
			: base(parent, node)
		{
			TextFont = DialogsGlobals.TextFont;
			if (setDefaults)
				Box = new CRect(Box.Left, Box.Top, Box.Left + 200, Box.Top + 200);
		}

		protected override void SetBounds(CRect rect)
		{
			if (NeedSize()) {
				// The top is the larger of one MidTextFont line height and the dialog's own top.
				int top = Math.Max((int)DialogsGlobals.MidTextFont.GetHeight(), ParentDialog.Box.Top);
				Bounds = new Rectangle(ParentDialog.Box.Left, top, ParentDialog.Box.Width, ParentDialog.Box.Bottom - top);
			} else
				Bounds = rect.ToRectangle();
		}

		protected override void OnPaint(Graphics g)
		{
			g.FillRectangle(Brushes.Black, Bounds);
			// The fallback text puts the XmlTag value between a fixed first line and an ellipsis.
			g.DrawString(Translation == null ? "list of items\r\n" + XmlTag + "\r\n..." : Translation, TextFont, Brushes.White, Bounds);
		}
	}
}
