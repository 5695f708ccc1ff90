using System;
using System.Xml;
using System.Drawing;
using GalveDex.Core;
using GalveDex.Core.Enums;
using GalveDex.GUI.Drawing;

namespace GalveDex.Symbols
{
	/// <summary>
	/// Tick marks, tick labels and a scale line drawn along an arc or a bar. Ticks lie at the
	/// multiples of tickDistance × 10^-tickDecimals, so 5 with two decimals gives a tick every
	/// 0.05. Every textPeriod-th multiple gets a label (0 shows none). Offsets are pixels from the
	/// scale's base line, outward on an arc, down on a horizontal and right on a vertical bar; a
	/// tick is centered on its offset, so tickOffset = -tickSize / 2 makes it end on the base line.
	/// Labels use the canvas font and text colour.
	/// </summary>
	[Serializable]
	public class GaugeMarkers
	{
		public Color color;
		public byte textPeriod, tickDecimals;
		public short textOffset;
		public ushort tickSize, tickDistance;
		public sbyte tickOffset, lineOffset;
		public bool lineShow;

		public GaugeMarkers()
		{
			Init();
		}

		/// <summary>
		/// Sets the defaults: no ticks (tickDistance 0), no labels and no line.
		/// </summary>
		public void Init()
		{
			color = Color.FromArgb(183, 183, 183);
			textPeriod = 0;
			tickDecimals = 0;
			textOffset = 0;
			tickSize = 6;
			tickDistance = 0;
			tickOffset = 0;
			lineOffset = 0;
			lineShow = false;
		}

		#region Xml

		/// <summary>
		/// Reads the attributes of the &lt;markers&gt; element the reader is on; missing ones keep
		/// their values.
		/// </summary>
		public void ReadXmlAttributes(XmlReader reader)
		{
			color = Tools.ReadColorAttrDef(reader, "color", color);
			textPeriod = (byte)Tools.ReadIntAttrDef(reader, "tper", textPeriod);
			tickDecimals = (byte)Tools.ReadIntAttrDef(reader, "tdec", tickDecimals);
			textOffset = (short)Tools.ReadIntAttrDef(reader, "toff", textOffset);
			tickSize = (ushort)Tools.ReadIntAttrDef(reader, "tsize", tickSize);
			tickDistance = (ushort)Tools.ReadIntAttrDef(reader, "tdist", tickDistance);
			tickOffset = (sbyte)Tools.ReadIntAttrDef(reader, "tkoff", tickOffset);
			lineOffset = (sbyte)Tools.ReadIntAttrDef(reader, "loff", lineOffset);
			lineShow = Tools.ReadBoolAttrDef(reader, "line", lineShow);
		}

		/// <summary>
		/// Writes the &lt;markers&gt; element.
		/// </summary>
		public void WriteXmlNode(XmlWriter writer)
		{
			writer.WriteStartElement("markers");
			writer.WriteAttributeString("color", Tools.ConvertToHex(color));
			writer.WriteAttributeString("tper", textPeriod.ToString());
			writer.WriteAttributeString("tdec", tickDecimals.ToString());
			writer.WriteAttributeString("toff", textOffset.ToString());
			writer.WriteAttributeString("tsize", tickSize.ToString());
			writer.WriteAttributeString("tdist", tickDistance.ToString());
			writer.WriteAttributeString("tkoff", tickOffset.ToString());
			writer.WriteAttributeString("loff", lineOffset.ToString());
			writer.WriteAttributeString("line", Tools.BoolToString01(lineShow));
			writer.WriteEndElement();
		}

		#endregion

		#region Drawing

		/// <summary>
		/// Calls draw(position, value, labelled) for each tick value between min and max.
		/// </summary>
		private void ForEachTick(float min, float max, Action<float, float, bool> draw)
		{
			if (tickDistance == 0)
				return;
			double step = tickDistance * Math.Pow(10, -tickDecimals);
			double eps = step * 1e-4;
			for (long k = (long)Math.Ceiling(min / step - 1e-4); k * step <= max + eps; k++)
			{
				double v = k * step;
				draw((float)(v - min), (float)v, textPeriod != 0 && k % textPeriod == 0);
			}
		}

		private void DrawLabel(CCanvas cnv, double x, double y, float value)
		{
			cnv.ExtTextOut((int)Math.Round(x), (int)Math.Round(y), false, new Rectangle(), value.ToString("F" + tickDecimals.ToString()));
		}

		/// <summary>
		/// Draws along a circle around center. Angles run clockwise from up; the value min lies at
		/// angleStart and every unit turns degPerUnit further. The line runs from angleStart to
		/// angleEnd.
		/// </summary>
		public void DrawCircular(ref CCanvas cnv, Point center, int angleStart, int angleEnd, int radius, float min, float max, float degPerUnit)
		{
			Color oldPen = cnv.GetPenColor();
			TextAlign oldAlign = cnv.GetTextAlign();
			CCanvas c = cnv;
			cnv.SetPenColor(color);
			cnv.SetTextAlign(TextAlign.TA_CENTER | TextAlign.TA_BASELINE);

			if (lineShow)
			{
				int r = radius + lineOffset;
				c.Arc(center.X, center.Y, r, (float)(Math.Min(angleStart, angleEnd) * CCanvas.DEG2RAD), (float)(Math.Max(angleStart, angleEnd) * CCanvas.DEG2RAD));
			}

			ForEachTick(min, max, (pos, value, labelled) =>
			{
				double a = (angleStart + pos * degPerUnit) * CCanvas.DEG2RAD;
				double sin = Math.Sin(a), cos = -Math.Cos(a);
				if (tickSize > 0)
				{
					int r0 = radius + tickOffset - tickSize / 2, r1 = r0 + tickSize;
					c.MoveTo(center.X + (int)Math.Round(sin * r0), center.Y + (int)Math.Round(cos * r0));
					c.LineTo(center.X + (int)Math.Round(sin * r1), center.Y + (int)Math.Round(cos * r1));
				}
				if (labelled)
				{
					int rt = radius + textOffset;
					DrawLabel(c, center.X + sin * rt, center.Y + cos * rt, value);
				}
			});

			cnv.SetPenColor(oldPen);
			cnv.SetTextAlign(oldAlign);
		}

		/// <summary>
		/// Draws along a horizontal bar whose center line is y; the value min lies at x0 and every
		/// unit moves pxPerUnit to the right.
		/// </summary>
		public void DrawHorizontal(ref CCanvas cnv, int x0, int x1, float y, float min, float max, float pxPerUnit)
		{
			Color oldPen = cnv.GetPenColor();
			TextAlign oldAlign = cnv.GetTextAlign();
			CCanvas c = cnv;
			cnv.SetPenColor(color);
			cnv.SetTextAlign(TextAlign.TA_CENTER | TextAlign.TA_BASELINE);
			int yi = (int)Math.Round(y);

			if (lineShow)
			{
				c.MoveTo(x0, yi + lineOffset);
				c.LineTo(x1, yi + lineOffset);
			}

			ForEachTick(min, max, (pos, value, labelled) =>
			{
				int x = x0 + (int)Math.Round(pos * pxPerUnit);
				if (tickSize > 0)
				{
					int t0 = yi + tickOffset - tickSize / 2;
					c.MoveTo(x, t0);
					c.LineTo(x, t0 + tickSize);
				}
				if (labelled)
					DrawLabel(c, x, y + textOffset, value);
			});

			cnv.SetPenColor(oldPen);
			cnv.SetTextAlign(oldAlign);
		}

		/// <summary>
		/// Draws along a vertical bar whose center line is x; the value min lies at y1 and every
		/// unit moves pxPerUnit up toward y0.
		/// </summary>
		public void DrawVertical(ref CCanvas cnv, int y0, int y1, float x, float min, float max, float pxPerUnit)
		{
			Color oldPen = cnv.GetPenColor();
			TextAlign oldAlign = cnv.GetTextAlign();
			CCanvas c = cnv;
			cnv.SetPenColor(color);
			cnv.SetTextAlign(TextAlign.TA_CENTER | TextAlign.TA_BASELINE);
			int xi = (int)Math.Round(x);

			if (lineShow)
			{
				c.MoveTo(xi + lineOffset, y0);
				c.LineTo(xi + lineOffset, y1);
			}

			ForEachTick(min, max, (pos, value, labelled) =>
			{
				int y = y1 - (int)Math.Round(pos * pxPerUnit);
				if (tickSize > 0)
				{
					int t0 = xi + tickOffset - tickSize / 2;
					c.MoveTo(t0, y);
					c.LineTo(t0 + tickSize, y);
				}
				if (labelled)
					DrawLabel(c, x + textOffset, y, value);
			});

			cnv.SetPenColor(oldPen);
			cnv.SetTextAlign(oldAlign);
		}

		#endregion
	}
}
