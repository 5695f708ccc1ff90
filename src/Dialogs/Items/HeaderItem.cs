/*
 * Paints a "header" item as a black band with its title in MinTextFont, indented 10 pixels, and a
 * white line along its last pixel row.
 */
using System.Xml;
using System.Drawing;
using GalveDex.Core;

namespace GalveDex.Dialogs.Items
{
	internal class HeaderItem : BaseItem
	{
		public const string xmlTag = "header";

		public HeaderItem(Dialog parent, XmlNode node, bool setDefaults)
			: base(parent, node)
		{
			TextFont = DialogsGlobals.MinTextFont;
		}

		protected override void OnPaint(Graphics g)
		{
			g.FillRectangle(Brushes.Black, Bounds);
			g.DrawString(Translation == null ? ItemName : Translation, TextFont, Brushes.White, new Point(Bounds.Left + 10, Bounds.Top));
			// Bottom lies one past the area, so Bottom - 1 is the last row inside Bounds.
			g.DrawLine(Pens.White, Bounds.Left, Bounds.Bottom - 1, Bounds.Right, Bounds.Bottom - 1);
		}
	}
}
