/*
 * Draws a font combobox preview: the rounded base box labelled with the translation, or with the
 * item name when none is set.
 */
using System.Drawing;
using System.Xml;

namespace GalveDex.Dialogs.Items
{
	class ComboFontItem : BaseItem
	{
		public const string xmlTag = "combofont";

		public ComboFontItem(Dialog parent, XmlNode node, bool setDefaults)
			: base(parent, node)
		{
		}

		// Draws a combobox
		protected override void OnPaint(Graphics g)
		{
			m_canvas.SetSurface(g);
			m_canvas.RoundRect(Bounds, 4);

			g.DrawString(Translation ?? ItemName, TextFont, Brushes.White, Bounds);
		}
	}
}
