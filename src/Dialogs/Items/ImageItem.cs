/*
 * Paints an "image" item by tiling the transparent resource texture over its bounds; with
 * setDefaults the box is 200 by 200.
 */
using System.Xml;
using System.Drawing;
using GalveDex.Core;

namespace GalveDex.Dialogs.Items
{
	internal class ImageItem : BaseItem
	{
		public const string xmlTag = "image";

		/// <summary>
		/// Each item creates one texture brush and reuses it on every paint.
		/// </summary>
		private readonly Brush texture = new TextureBrush(Properties.Resources.transparent);

		public ImageItem(Dialog parent, XmlNode node, bool setDefaults)
			: base(parent, node)
		{
			if (setDefaults)
				Box = new CRect(Box.Left, Box.Top, Box.Left + 200, Box.Top + 200);
		}

		protected override void OnPaint(Graphics g)
		{
			g.FillRectangle(texture, Bounds);
		}
	}
}
