/*
 * Paints an "edit" dialog item as a black rectangle with its translation, or its item name when
 * there is none, in white text.
 */
using System.Xml;
using System.Drawing;
using GalveDex.Core;

namespace GalveDex.Dialogs.Items
{
	internal class EditItem : BaseItem
	{
		public const string xmlTag = "edit";

		public EditItem(Dialog parent, XmlNode node, bool setDefaults)
			: base(parent, node)
		{
		}

		protected override void OnPaint(Graphics g)
		{
			g.FillRectangle(Brushes.Black, Bounds);
			g.DrawString(Translation == null ? ItemName : Translation, TextFont, Brushes.White, Bounds);
		}
	}
}
