/*
 * Draws the map zoom as a rectangle with scale text inside, styled by the page's single style, and
 * stores it as a "zoomsym" element with base, color and font attributes.
 */
using System;
using System.Drawing;
using System.Xml;

using GalveDex.Symbols.Base;
using GalveDex.XML.Structure.Base;

namespace GalveDex.Symbols
{
	/// <summary>
	/// Map zoom: the map scale as text in a box.
	/// </summary>
	[Serializable]
	public class ZoomSym : NavSym
	{
		public ZoomSym(PageBase parentPage) : base(parentPage, true, 0, 0, 80, 20)
		{
			Device.ZoomSymDefaults(this);
			// These are shown in the editor because, unlike the radar, this symbol draws text.
			visibleProperties.AddRange(new string[] { "FontSize", "TextAlignment" });
			MinimumSize = new Size(10, 10);
		}

		protected internal override Style GetParentStyle()
		{
			return ParentPage.SingleStyle;
		}

		protected override void OnPaint(Graphics g)
		{
			m_canvas.SetSurface(g);
			m_canvas.Rectangle(Bounds);
			// The text is a literal string, so the box shows the same scale whatever the map does.
			m_canvas.ExtTextOut(true, Bounds, "2 km");
		}

		public override void ReadXml(XmlReader reader)
		{
			reader.MoveToContent();
			ReadBaseAttr(reader);
			ReadColorAttr(reader);
			ReadFontXml(reader);
		}

		public override void WriteXml(XmlWriter writer)
		{
			writer.WriteStartElement("zoomsym");
			WriteBaseAttr(writer);
			WriteColorAttr(writer);
			WriteFontXml(writer);
			writer.WriteEndElement();
		}

		public override string ToString()
		{
			return "Zoom";
		}
	}
}
