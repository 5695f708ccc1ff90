/*
 * Paints an item read from the "memo" tag as a black area. Without a translation, it shows
 * placeholder text ending in the item name, in MinTextFont, with a 200 by 200 default box.
 */
using System.Xml;
using System.Drawing;
using System.Windows.Forms;
using GalveDex.Core;

namespace GalveDex.Dialogs.Items
{
	internal class TextItem : BaseItem
	{
		public const string xmlTag = "memo";

		public TextItem(Dialog parent, XmlNode node, bool setDefaults)
			: base(parent, node)
		{
			TextFont = DialogsGlobals.MinTextFont;
			if (setDefaults)
				Box = new CRect(Box.Left, Box.Top, Box.Left + 200, Box.Top + 200);
		}

		protected override void OnPaint(Graphics g)
		{
			g.FillRectangle(Brushes.Black, Bounds);
			g.DrawString(Translation == null ? "this is memo with an id " + ItemName : Translation, TextFont, Brushes.White, Bounds);
		}
	}
}
