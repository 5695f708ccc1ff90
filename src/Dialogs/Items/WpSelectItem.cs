/*
 * Paints a "wpselect" item in black, with its translation or name in half-transparent white (alpha
 * 128) and the base font and box.
 */
using System.Drawing;
using System.Xml;
using GalveDex.Core;

namespace GalveDex.Dialogs.Items
{
	internal class WpSelectItem : BaseItem
	{
		public const string xmlTag = "wpselect";

		public WpSelectItem(Dialog parent, XmlNode node, bool setDefaults)
			: base(parent, node)
		{
		}

		protected override void OnPaint(Graphics g)
		{
			g.FillRectangle(Brushes.Black, Bounds);
			g.DrawString(Translation == null ? ItemName : Translation, TextFont, new SolidBrush(Color.FromArgb(128, 255, 255, 255)), Bounds);
		}
	}
}
