/*
 * Draws a color combobox preview: the rounded base box with the transparent resource texture tiled
 * inside it.
 */
using System.Drawing;
using System.Xml;
using GalveDex.Properties;

namespace GalveDex.Dialogs.Items
{
	class ComboColorItem : BaseItem
	{
		public const string xmlTag = "combocolor";

		public ComboColorItem(Dialog parent, XmlNode node, bool setDefaults)
			: base(parent, node)
		{
		}

		private readonly Brush texture = new TextureBrush(Properties.Resources.transparent);

		// Draws a combobox
		protected override void OnPaint(Graphics g)
		{
			m_canvas.SetSurface(g);
			m_canvas.RoundRect(Bounds, 4);
			// Inset by 4 px per side, so 100x20 bounds give a 92x12 fill starting at (+4,+4).
			g.FillRectangle(texture, Bounds.Left + 4, Bounds.Top + 4, Bounds.Width - 8, Bounds.Height - 8);
		}
	}
}
