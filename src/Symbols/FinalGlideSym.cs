/*
 * Draws a box holding a triangle that points up, in the page's single style, and reads or writes
 * its colour, font and base attributes as a "finalglidesym" XML element.
 */
using System;
using System.Drawing;
using System.Xml;

using GalveDex.Symbols.Base;
using GalveDex.XML.Structure.Base;

namespace GalveDex.Symbols
{
	/// <summary>
	/// Final glide indicator: an arrow in a box, pointing up for "above the glide path".
	/// </summary>
	[Serializable]
	public class FinalGlideSym : NavSym
	{
		public FinalGlideSym(PageBase parentPage) : base(parentPage, true, 0, 0, 34, 34)
		{
			Device.FinalGlideSymDefaults(this);
			visibleProperties.Remove("FontFlags");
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

			// The brush is swapped for the text colour only while the triangle is filled, then
			// restored, so later fills of the box keep the style's brush.
			Color oldBrush = m_canvas.GetBrushColor();
			m_canvas.SetBrushColor(m_canvas.GetTextColor());
			// At the default 34 by 34 size, dx is 11 and dy is 8: apex 8 px below Top, base
			// corners 8 px above Bottom and 11 px either side of cx.
			int cx = Left + Width / 2;
			int dx = Width / 3;
			int dy = Height / 4;
			m_canvas.Polygon(new Point[] {
				new Point(cx, Top + dy),
				new Point(cx + dx, Bottom - dy),
				new Point(cx - dx, Bottom - dy) });
			m_canvas.SetBrushColor(oldBrush);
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
			writer.WriteStartElement("finalglidesym");
			WriteBaseAttr(writer);
			WriteColorAttr(writer);
			WriteFontXml(writer);
			writer.WriteEndElement();
		}

		public override string ToString()
		{
			return "Final Glide";
		}
	}
}
