/*
 * Draws a checkbox preview: a dark rounded box with one of two state glyphs and the item's label.
 * Each instance picks its on or off state at random.
 */
using System;
using System.Drawing;
using System.Xml;

namespace GalveDex.Dialogs.Items
{
	class CheckboxItem : BaseItem
	{
		public const string xmlTag = "check";

		public CheckboxItem(Dialog parent, XmlNode node, bool setDefaults)
			: base(parent, node)
		{
			isChecked = rand.Next()%2 == 0;
			// Ignored if the XML font element set a size, but bounds are recomputed either way.
			TextFont = DialogsGlobals.MidTextFont;

			m_canvas.SetTextColor(Color.White);
		}

		// quick test (switched between on and off)
		private readonly bool isChecked;
		private static Random rand = new Random();

		// Draws a checkbox
		protected override void OnPaint(Graphics g)
		{
			m_canvas.SetSurface(g);
			m_canvas.RoundRect(Bounds, 4);

			string text = (isChecked ? "☊" : "☋") + " " + (Translation ?? ItemName);
			g.DrawString(text, TextFont, Brushes.White, Bounds);
		}
	}
}
