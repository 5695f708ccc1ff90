/*
 * Shows a window of a shared bundled map bitmap at a random origin chosen per instance, so each
 * map symbol shows its own area; XML holds only base attributes.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using System.Drawing.Design;

using GalveDex.Core;
using GalveDex.GUI.Editors;
using GalveDex.Symbols.Base;
using GalveDex.XML.Structure;
using GalveDex.Events;
using GalveDex.XML.Structure.Base;

namespace GalveDex.Symbols
{
	[Serializable]
	public class MapSym : NavSym
	{
		private static Bitmap mapImage = Properties.Resources.mapbmp;
		private static Random rand = new Random();

		private Point mapOrigin;

		public MapSym(PageBase parent)
			: base(parent, false, 0, 0, Int32.MaxValue, Int32.MaxValue)
		{
			visibleProperties.Clear();
			visibleProperties.AddRange(new string[] { "Location", "Size" });

			// The origin leaves a full screen of map to the right and below, so the source
			// rectangle stays inside the bitmap while the symbol is no larger than the screen.
			this.mapOrigin = new Point(rand.Next(mapImage.Width - Device.ScreenSize.Width), rand.Next(mapImage.Height - Device.ScreenSize.Height));
		}

		protected override void OnPaint(Graphics g)
		{
			g.DrawImage(mapImage, Bounds, new Rectangle(mapOrigin, Size), GraphicsUnit.Pixel);
		}

		protected internal override Style GetParentStyle()
		{
			return  null;
		}

		public override void ReadXml(XmlReader reader)
		{
			reader.MoveToContent();
			ReadBaseAttr(reader);
		}

		public override void WriteXml(XmlWriter writer)
		{
			writer.WriteStartElement("mapsym");
			WriteBaseAttr(writer);
			writer.WriteEndElement();
		}

		public override string ToString()
		{
			return "Map";
		}
	}
}
