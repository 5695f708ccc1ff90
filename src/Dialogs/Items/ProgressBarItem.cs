/*
 * Paints a "progressbar" preview as a white frame 2 pixels thick around black, with a white bar
 * filling one third; its default box is 200 by 50.
 */
using System.Xml;
using System.Drawing;
using GalveDex.Core;

namespace GalveDex.Dialogs.Items
{
	internal class ProgressBarItem : BaseItem
	{
		public const string xmlTag = "progressbar";

		public ProgressBarItem(Dialog parent, XmlNode node, bool setDefaults)
			: base(parent, node)
		{
			if (setDefaults)
				Box = new CRect(Box.Left, Box.Top, Box.Left + 200, Box.Top + 50);
		}

		protected override void OnPaint(Graphics g)
		{
			g.FillRectangle(Brushes.White, Bounds);
			g.FillRectangle(Brushes.Black, Bounds.Left + 2, Bounds.Top + 2, Bounds.Width - 4, Bounds.Height - 4);
			// The bar is inset 4 pixels per side; width 200 gives (200 - 8) / 3 = 64 pixels.
			g.FillRectangle(Brushes.White, Bounds.Left + 4, Bounds.Top + 4, (Bounds.Width - 8) / 3, Bounds.Height - 8);
		}
	}
}
