/*
 * Paints an "elem" item as a black rectangle. Built with setDefaults, its box becomes 200 by 200
 * from its top-left corner. When NeedSize() reports true, SetBounds stretches it over the parent
 * dialog instead.
 */
using System;
using System.Xml;
using System.Drawing;
using GalveDex.Core;

namespace GalveDex.Dialogs.Items
{
	internal class ElemItem : BaseItem
	{
		public const string xmlTag = "elem";

		public ElemItem(Dialog parent, XmlNode node, bool setDefaults)
			: base(parent, node)
		{
			if (setDefaults)
				Box = new CRect(Box.Left, Box.Top, Box.Left + 200, Box.Top + 200);
		}

		protected override void SetBounds(CRect rect)
		{
			if (NeedSize()) {
				// The top is never above one MidTextFont line height; for example, height 14 and
				// dialog top 0 give top 14 and height Bottom - 14.
				int top = Math.Max((int)DialogsGlobals.MidTextFont.GetHeight(), ParentDialog.Box.Top);
				Bounds = new Rectangle(ParentDialog.Box.Left, top, ParentDialog.Box.Width, ParentDialog.Box.Bottom - top);
			} else
				Bounds = rect.ToRectangle();
		}

		protected override void OnPaint(Graphics g)
		{
			g.FillRectangle(Brushes.Black, Bounds);
		}
	}
}
