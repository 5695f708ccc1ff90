/*
 * Paints a "msgelem" item as a black area with its translation or item name in MidTextFont. Its
 * default box is 200 by 200. When NeedSize() is true, it fills the parent dialog below a
 * MidTextFont-height top.
 */
using System;
using System.Xml;
using System.Drawing;
using GalveDex.Core;

namespace GalveDex.Dialogs.Items
{
	internal class MsgElemItem : BaseItem
	{
		public const string xmlTag = "msgelem";

		public MsgElemItem(Dialog parent, XmlNode node, bool setDefaults)
			: base(parent, node)
		{
			TextFont = DialogsGlobals.MidTextFont;
			if (setDefaults)
				Box = new CRect(Box.Left, Box.Top, Box.Left + 200, Box.Top + 200);
		}

		protected override void SetBounds(CRect rect)
		{
			if (NeedSize()) {
				// MidTextFont sets both this item's text and the top margin, so the margin matches
				// one line of its own text.
				int top = Math.Max((int)DialogsGlobals.MidTextFont.GetHeight(), ParentDialog.Box.Top);
				Bounds = new Rectangle(ParentDialog.Box.Left, top, ParentDialog.Box.Width, ParentDialog.Box.Bottom - top);
			} else
				Bounds = rect.ToRectangle();
		}

		protected override void OnPaint(Graphics g)
		{
			g.FillRectangle(Brushes.Black, Bounds);
			g.DrawString(Translation == null ? ItemName : Translation, TextFont, Brushes.White, Bounds);
		}
	}
}
