/*
 * Paints a "spin" item as a rounded frame through the shared canvas, with its translation or item
 * name drawn in white inside.
 */
using System.Xml;
using System.Drawing;
using GalveDex.Core;

namespace GalveDex.Dialogs.Items
{
	internal class SpinItem : BaseItem
	{
		public const string xmlTag = "spin";

		public SpinItem(Dialog parent, XmlNode node, bool setDefaults)
			: base(parent, node)
		{
		}

		protected override void OnPaint(Graphics g)
		{
			m_canvas.SetSurface(g);
			m_canvas.RoundRect(Bounds, 4);
			g.DrawString(Translation == null ? ItemName : Translation, TextFont, Brushes.White, Bounds);
		}
	}
}
