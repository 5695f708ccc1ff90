/*
 * Draws a black text-area preview; with setDefaults it sizes the box to 200x200 and writes format
 * and dcy attributes to its XML node.
 */
using System.Drawing;
using System.Xml;

namespace GalveDex.Dialogs.Items
{
	class DrawTextItem : BaseItem
	{
		public const string xmlTag = "drawtext";

		public DrawTextItem(Dialog parent, XmlNode node, bool setDefaults)
			: base(parent, node)
		{
			TextFont = DialogsGlobals.MinTextFont;
			if (setDefaults)
			{
				Box = new Core.CRect(Box.Left, Box.Top, Box.Left + 200, Box.Top + 200);
				// Written on the node so CreateNode copies them on save.
				node.CreateNavigator().CreateAttribute(null, "format", null, "0");
				node.CreateNavigator().CreateAttribute(null, "dcy", null, "-2");
			}
		}

		// Draws a text area
		protected override void OnPaint(Graphics g)
		{
			g.FillRectangle(Brushes.Black, Bounds);
			// ?? binds looser than +, so the sentence is only built when there is no translation.
			g.DrawString(Translation ?? "This is drawtext with an id " + ItemName + ".", TextFont, Brushes.White, Bounds);
		}
	}
}
