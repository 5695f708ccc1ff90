/*
 * Draws a traffic radar as an outer ring, a half-radius inner ring and a cross through the center,
 * and stores it as a "radarsym" element with base and color attributes only.
 */
using System;
using System.Drawing;
using System.Xml;

using GalveDex.Symbols.Base;
using GalveDex.XML.Structure.Base;

namespace GalveDex.Symbols
{
	/// <summary>
	/// Traffic radar: two range rings and a cross around the own position.
	/// </summary>
	[Serializable]
	public class RadarSym : NavSym
	{
		public RadarSym(PageBase parentPage) : base(parentPage, false, 0, 0, 100, 100)
		{
			Device.RadarSymDefaults(this);
			// The radar draws no text, so its style and font properties are taken out of the
			// editor's list.
			visibleProperties.Remove("UseParentStyle");
			visibleProperties.Remove("CurrentStyle");
			visibleProperties.Remove("FontFlags");
			visibleProperties.Remove("TextColor");
			// These colors are set after the device defaults, so they override any canvas colors
			// those defaults set.
			m_canvas.SetBrushColor(Color.FromArgb(128, Color.Black));
			m_canvas.SetPenColor(Color.White);
			SquareSized = true;
			MinimumSize = new Size(20, 20);
		}

		protected internal override Style GetParentStyle()
		{
			return null;
		}

		protected override void OnPaint(Graphics g)
		{
			m_canvas.SetSurface(g);
			int cx = Left + Width / 2;
			int cy = Top + Height / 2;
			// Subtracting one keeps the ring inside the bounds; a 100 by 100 symbol gives r = 49.
			int r = Math.Min(Width, Height) / 2 - 1;

			m_canvas.Circle(cx, cy, r);
			Color oldBrush = m_canvas.GetBrushColor();
			// The inner ring is drawn with no fill, so the outer ring's fill is not laid on twice;
			// the brush is restored afterward.
			m_canvas.SetBrushColor(Color.Transparent);
			m_canvas.Circle(cx, cy, r / 2);
			m_canvas.SetBrushColor(oldBrush);

			m_canvas.MoveTo(cx - r, cy);
			m_canvas.LineTo(cx + r, cy);
			m_canvas.MoveTo(cx, cy - r);
			m_canvas.LineTo(cx, cy + r);
		}

		public override void ReadXml(XmlReader reader)
		{
			reader.MoveToContent();
			ReadBaseAttr(reader);
			ReadColorAttr(reader);
		}

		public override void WriteXml(XmlWriter writer)
		{
			writer.WriteStartElement("radarsym");
			WriteBaseAttr(writer);
			WriteColorAttr(writer);
			writer.WriteEndElement();
		}

		public override string ToString()
		{
			return "Radar";
		}
	}
}
