/*
 * Paints a side-profile view of a flight plan: a blue gradient sky, a dashed grid with altitude
 * and distance labels, and terrain built from a fixed wave function. On top come four waypoint
 * markers on the terrain and a magenta route that climbs, levels and descends. Nothing depends on
 * live data; only base and font attributes go to XML.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Xml;
using GalveDex.GUI.Drawing;
using GalveDex.Symbols.Base;
using GalveDex.XML.Structure.Base;
using GalveDex.XML.Structure.Code;
using GalveDex.XML.Structure.Code.XSD;

namespace GalveDex.Symbols {
	[Serializable]
	class FplSideSym : NavSym {
		#region construct & destruct
		public FplSideSym(PageBase parentPage)
			: base(parentPage, false, 0, 0, 150, 150) {
			visibleProperties.Clear();
			visibleProperties.AddRange(new String[] { "Location", "Size" });
			MinimumSize = new Size(10, 10);
		}
		#endregion

		#region virtual member
		protected internal override Style GetParentStyle() {
			return null;
		}

		public override void ReadXml(XmlReader reader) {
			reader.MoveToContent();
			ReadBaseAttr(reader);
			ReadFontXml(reader);
		}

		public override void WriteXml(XmlWriter writer) {
			writer.WriteStartElement("fplsidesym");
			WriteBaseAttr(writer);
			WriteFontXml(writer);
			writer.WriteEndElement();
		}
		
		public override String ToString() {
			return "Flight Plan Side View";
		}
		#endregion

		/// <summary>
		/// Deterministic terrain height offset at fraction k across the width. It sums three waves,
		/// stays within 15 either way and truncates toward zero. OnPaint calls it for both the
		/// terrain and the markers, so they agree.
		/// </summary>
		int noiseAt(float k) {
			return (int)(
				Math.Sin(4.2 + (k * 24.42)) * 4.0 +
				Math.Cos(10.5 - k * 8f) * 10.0 +
				Math.Sin(51f + k * 3525f)
			);
		}

		protected override void OnPaint(Graphics g) {
			// setup
			m_canvas.SetSurface(g);
			Rectangle oldClip = m_canvas.GetSDLClipRectangle();
			m_canvas.SetSDLClipRectangle(this.Bounds);

			// draw background
			m_canvas.SetPenWidth(1f);
			m_canvas.VerticalGradient(new Core.CRect(this.Bounds), Color.FromArgb(40, 110, 180), Color.FromArgb(140, 160, 190));
			m_canvas.SetPattern(ePenStyle.Dashed);
			m_canvas.SetPenColor(Color.FromArgb(128, Core.Globals.COLOR_LIGHTGRAY));
			m_canvas.SetTextColor(Color.White);
			m_canvas.SetFont(Core.Globals.GetFont(12));
			m_canvas.SetTextAlign(Core.Enums.TextAlign.TA_LEFT);

			int alt = 1000;
			int left = Bounds.Left + (int)(Bounds.Width * 0.05f);
			// Horizontal lines run every 60 px upward from 60 px above the bottom, labelled 1000,
			// 2000 and so on; a 150 px tall control gets two.
			for (int y = this.Bounds.Bottom - 60; y > this.Bounds.Top; y -= 60) {
				m_canvas.MoveTo(Bounds.Left, y);
				m_canvas.LineTo(Bounds.Right, y);
				m_canvas.ExtTextOut(left + 1, y, true, this.Bounds, alt + "☓");
				alt += 1000;
			}

			int h = 0;
			// Ten vertical lines run from 5% to 93.2% of the width in 9.8% steps; the first is
			// unlabelled and the rest read 20 to 180.
			for (float lat = 0.05f; lat < 1f; lat += 0.098f) {
				int x = Bounds.Left + (int)(Bounds.Width * lat);
				m_canvas.MoveTo(x, Bounds.Top);
				m_canvas.LineTo(x, Bounds.Bottom);

				if (h > 0) m_canvas.ExtTextOut(x + 1, Bounds.Top, true, this.Bounds, h + "☎");

				h += 20;
			}

			m_canvas.SetPenWidth(1f);
			m_canvas.SetPenColor(Core.Globals.COLOR_BROWN);
			// Of the 50 points, the two ends sit on the bottom corners to close the shape. The 48
			// between run k from 0 to 1 in steps of 1/47, each 20 px above the bottom plus the
			// noise offset.
			Point[] terrain = new Point[50];
			terrain[0] = new Point(this.Bounds.Left, this.Bounds.Bottom);
			for (int i = 1; i < terrain.Length - 1; i++) {
				float k = (float)(i - 1) / (float)(terrain.Length - 3);
				int r = noiseAt(k);
				terrain[i] = new Point((int)(Bounds.Left * (1.0f - k) + Bounds.Right * k), Bounds.Bottom - 20 + r);
			}
			terrain[terrain.Length - 1] = new Point(this.Bounds.Right, this.Bounds.Bottom);
			
			// draw terrain
			m_canvas.PolygonVGrad(terrain, Color.FromArgb(219, 172, 159), Color.FromArgb(169, 132, 119));
			
			// draw flightplan
			m_canvas.SetPattern(ePenStyle.Solid);
			
			// graphics calculation
			int aX = Bounds.Left + (int)(Bounds.Width * 0.05f);
			// Markers at 5%, 41%, 49% and 95% use the same offsets, so they sit near the terrain
			// outline, which is only sampled in 1/47 steps.
			int aY = Bounds.Bottom - 20 + noiseAt(0.05f);
			int bX = Bounds.Left + (int)(Bounds.Width * 0.41f);
			int bY = Bounds.Bottom - 20 + noiseAt(0.41f);
			int cX = Bounds.Left + (int)(Bounds.Width * 0.49f);
			int cY = Bounds.Bottom - 20 + noiseAt(0.49f);
			int dX = Bounds.Left + (int)(Bounds.Width * 0.95f);
			int dY = Bounds.Bottom - 20 + noiseAt(0.95f);
			
			m_canvas.SetPenWidth(2f);
			m_canvas.SetPenColor(Core.Globals.COLOR_BLUE);
			m_canvas.SetBrushColor(Core.Globals.COLOR_WHITE);
			m_canvas.Circle(aX, aY, 3);
			m_canvas.Circle(bX, bY, 3);
			m_canvas.Circle(cX, cY, 3);
			m_canvas.Circle(dX, dY, 3);

			m_canvas.SetPenColor(Core.Globals.COLOR_MAGENTA);
			m_canvas.MoveTo(aX, aY);
			// The route climbs to 120 px above the bottom by 12% of the width, stays level to 90%,
			// then descends to the last marker.
			m_canvas.LineTo(Bounds.Left + (int)(Bounds.Width * 0.12f), Bounds.Bottom - 120);
			m_canvas.LineTo(Bounds.Left + (int)(Bounds.Width * 0.9f), Bounds.Bottom - 120);
			m_canvas.LineTo(dX, dY);
			
			m_canvas.SetSDLClipRectangle(oldClip);
		}
	}
}
