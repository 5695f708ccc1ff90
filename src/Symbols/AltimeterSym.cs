/*
 * Paints a round altimeter dial with tick rings, a QNH readout, an "ft" caption and three pointers
 * turned by the stored altitude. Dial parts are drawn through m_canvas in pixels. The pointers are
 * then drawn straight on the Graphics in a centred frame where 100 units equal the tick radius,
 * and that transform is reset before the hub is drawn. XML holds only base, colour and font
 * attributes.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Xml;
using GalveDex.GUI.Drawing;
using GalveDex.Symbols.Base;
using GalveDex.XML.Structure.Code.SVG;
using GalveDex.XML.Structure.Base;
using GalveDex.XML.Structure.Code;

namespace GalveDex.Symbols {
	[Serializable]
	class AltimeterSym : NavSym {
		/// <summary>
		/// Values shown by the dial; the constructor gives them fixed starting values and XML does
		/// not store them.
		/// </summary>
		float m_fAlt, m_fQnh;
		/// <summary>
		/// Pointer shapes in the 100-unit frame, with the tip toward twelve o'clock before
		/// rotation: this long thin one reaches 100, the short wide one 51 and the middle one 71.
		/// </summary>
		readonly Point[] ptAltiL = new Point[] {
			new Point(-1, -8), new Point(-1, -84), new Point(-9, -99), new Point(0, -100), new Point(9, -99), new Point(1, -84), new Point(1, -8),
		};
		readonly Point[] ptAltiS = new Point[] {
			new Point(-4, -7), new Point(-8, -32), new Point(0, -51), new Point(8, -32), new Point(4, -7),
		};
		readonly Point[] ptAltiM = new Point[] {
			new Point(-4, -7), new Point(-4, -59), new Point(-2, -65), new Point(0, -71), new Point(2, -65), new Point(4, -59), new Point(4, -7),
		};

		public AltimeterSym(PageBase parentPage) : base(parentPage, false, 0, 0, 150, 150) {
			visibleProperties.Clear();
			visibleProperties.AddRange(new String[] {
				"Location", "Size", "BackgroundColor", "BorderColor"
			});

			m_fAlt = 10180f;
			m_fQnh = 32.1f;
			m_canvas.SetPenColor(Core.Globals.COLOR_WHITE);
			m_canvas.SetBrushColor(Core.Globals.COLOR_BLACK);
			this.MinimumSize = new Size(100, 100);
		}

		public override void ReadXml(XmlReader reader) {
			reader.MoveToContent();

			// base attribures
			ReadBaseAttr(reader);

			ReadColorAttr(reader);
			ReadFontXml(reader);
		}

		public override void WriteXml(XmlWriter writer) {
			writer.WriteStartElement("altimetersym");

			// base attributes
			WriteBaseAttr(writer);

			// color attributes
			WriteColorAttr(writer);
			WriteFontXml(writer);

			writer.WriteEndElement();
		}

		protected override void OnPaint(Graphics g) {
			m_canvas.SetSurface(g);

			Color penColor = m_canvas.GetPenColor();
			Color brushColor = m_canvas.GetBrushColor();
			Color textColor = m_canvas.GetTextColor();

			Core.CRect r = new Core.CRect(Bounds);
			Point ptCenter = r.CenterPoint();
			int radius = Math.Min(r.Width, r.Height) / 2;

			// A 150x150 control gives radius 75 and inSize 18; the tick radius then drops by 6 to
			// 69 so the ticks sit inside the ring.
			int inSize = radius * 12 / 50;
			m_canvas.SetTextColor(penColor);
			m_canvas.SetFont(CCanvas.GetFont(inSize));
			m_canvas.Circle(ptCenter.X, ptCenter.Y, radius);
			radius -= inSize / 3;

			// normal ticks
			GaugeMarkers markers = new GaugeMarkers();
			markers.tickDistance = 1;
			markers.tickSize = (ushort)Math.Max(2, inSize / 3);
			markers.tickOffset = (sbyte)(-markers.tickSize / 2);
			markers.color = Color.FromArgb(229, penColor);
			markers.DrawCircular(ref m_canvas, ptCenter, 0, 360, radius, 0f, 50f, 7.2f);

			// longer ticks
			markers.tickSize = (ushort)Math.Max(3, inSize / 2);
			markers.tickOffset = (sbyte)(-markers.tickSize / 2);
			markers.textPeriod = 1;
			markers.textOffset = (short)(-inSize);
			markers.color = penColor;
			// After 50 fine ticks at 7.2 degrees, labelled ticks every 36 degrees from 0 to 324
			// give ten positions.
			markers.DrawCircular(ref m_canvas, ptCenter, 0, 324, radius, 0f, 9f, 36f);

			// QNH value and label
			string qnhTxt = String.Format("{0:0.0}", m_fQnh);

			m_canvas.SetFont(CCanvas.GetFont(inSize * 3 / 5));
			m_canvas.SetTextAlign(Core.Enums.TextAlign.TA_RIGHT | Core.Enums.TextAlign.TA_BASELINE);

			// The QNH value is right-aligned to end just inside the ticks. x then steps left by
			// the value's width, so the smaller "QNH " label ends where the value starts.
			int x = ptCenter.X + (radius - markers.tickSize);
			int y = ptCenter.Y;

			m_canvas.ExtTextOut(x, y, false, r.ToRectangle(), qnhTxt);
			x -= m_canvas.GetTextExtent(qnhTxt).Width;
			m_canvas.SetFont(CCanvas.GetFont(inSize / 2));
			m_canvas.SetTextAlign(Core.Enums.TextAlign.TA_RIGHT | Core.Enums.TextAlign.TA_BASELINE);
			m_canvas.ExtTextOut(x, y + 1, false, r.ToRectangle(), "QNH ");

			m_canvas.SetTextAlign(Core.Enums.TextAlign.TA_CENTER | Core.Enums.TextAlign.TA_BASELINE);
			double dSin = Math.Sin(108f * Math.PI / 180f);
			double dCos = Math.Cos(108f * Math.PI / 180f);
			// With radius 69, 108 degrees at 80% of the radius puts "ft" about 17 px left of and
			// 52 px above the centre, because screen Y is subtracted.
			m_canvas.ExtTextOut(ptCenter.X + (int)Math.Round(dCos * radius * 0.8), ptCenter.Y - (int)Math.Round(dSin * radius * 0.8), false, r.ToRectangle(), "ft");

			// height pointers
			float fAlt = (m_fAlt == Core.Globals.NODATA ? 0f : m_fAlt);
			float th, tm, ts;
			th = fAlt * 0.36f; tm = fAlt * 0.036f; ts = fAlt * 0.0036f;

			g.TranslateTransform(ptCenter.X, ptCenter.Y);
			g.ScaleTransform(radius * 0.01f, radius * 0.01f);

			SmoothingMode oldMode = g.SmoothingMode;
			g.SmoothingMode = SmoothingMode.AntiAlias;

			g.RotateTransform(0.017453292f);
			// Each pointer restores this transform before rotating, so its angle is not added onto
			// the previous pointer's.
			Matrix orgTrans = g.Transform;

			g.RotateTransform(ts);
			// The brush colour outlines and the pen colour fills, so the edge of each pointer
			// takes the face colour.
			g.DrawPolygon(new Pen(brushColor, 0.75f), ptAltiL);
			g.FillPolygon(new SolidBrush(penColor), ptAltiL);
			g.Transform = orgTrans;

			g.RotateTransform(tm);
			g.DrawPolygon(new Pen(brushColor, 0.75f), ptAltiS);
			g.FillPolygon(new SolidBrush(penColor), ptAltiS);
			g.Transform = orgTrans;

			g.RotateTransform(th);
			g.DrawPolygon(new Pen(brushColor, 0.75f), ptAltiM);
			g.FillPolygon(new SolidBrush(penColor), ptAltiM);

			g.SmoothingMode = oldMode;
			// Reset so that the hub circle is drawn in pixel coordinates again.
			g.ResetTransform();

			m_canvas.SetPenColor(Color.FromArgb(128, penColor));
			m_canvas.SetBrushColor(brushColor);
			m_canvas.Circle(ptCenter.X, ptCenter.Y, radius / 9);

			// reset used colors (maybe not even needed)

			m_canvas.SetPenColor(penColor);
			m_canvas.SetBrushColor(brushColor);
			m_canvas.SetTextColor(textColor);
		}

		#region virtual member
		public override string ToString() {
			return "Altimeter";
		}
		
		protected internal override Style GetParentStyle() {
			return null;
		}
		#endregion
	}
}
