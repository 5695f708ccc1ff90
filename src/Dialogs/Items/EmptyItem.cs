/*
 * Paints this item as a solid red rectangle; with setDefaults its box becomes 200 by 200 from its
 * top-left corner.
 */
using System.Xml;
using System.Drawing;
using GalveDex.Core;

namespace GalveDex.Dialogs.Items
{
	internal class EmptyItem : BaseItem
	{
		public EmptyItem(Dialog parent, XmlNode node, bool setDefaults)
			: base(parent, node)
		{
			if (setDefaults)
				Box = new CRect(Box.Left, Box.Top, Box.Left + 200, Box.Top + 200);
		}

		protected override void OnPaint(Graphics g)
		{
			g.FillRectangle(Brushes.Red, Bounds);
		}
	}
}
