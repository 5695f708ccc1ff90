/*
 * Paints a "label" item as a black rectangle with its translation, or else its item name, in white
 * MinTextFont, wrapped inside Bounds.
 */
using System.Xml;
using System.Drawing;
using GalveDex.Core;

namespace GalveDex.Dialogs.Items
{
	internal class LabelItem : BaseItem
	{
		public const string xmlTag = "label";

		public LabelItem(Dialog parent, XmlNode node, bool setDefaults)
			: base(parent, node)
		{
			TextFont = DialogsGlobals.MinTextFont;
		}

		protected override void OnPaint(Graphics g)
		{
			g.FillRectangle(Brushes.Black, Bounds);
			g.DrawString(Translation == null ? ItemName : Translation, TextFont, Brushes.White, Bounds);
		}
	}
}
