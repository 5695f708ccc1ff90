/*
 * Paints a horizontal heading tape in which degree marks scroll under a fixed centre pointer, with
 * Range degrees across the width. OnPaint measures a sample label and lets GetAngleMarkFreq pick a
 * mark interval wide enough for it. GetNextAngleMark aligns the first mark and GetFreqDivisions
 * splits each interval. The loop then walks left to right, drawing labelled long ticks with short
 * ticks between them. Canvas pen, brush, alignment and clip are saved first and restored at the
 * end. XML stores range and pointer settings but not the heading.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using System.Xml;
using System.Windows.Forms;
using GalveDex.GUI.Drawing;
using GalveDex.Symbols.Base;
using GalveDex.XML.Structure.Base;
using GalveDex.XML.Structure.Code;
using GalveDex.XML.Structure.Code.SVG;
using GalveDex.GUI.Editors.BasicEditors.NumericField;
using GalveDex.GUI.Editors.ColorEditor;
using GalveDex.XML.Structure.Code.XSD;

namespace GalveDex.Symbols {
	/// <summary>
	/// A navigation symbol that displays the current heading in a tape form.
	/// </summary>
	[Serializable]
	class CompassTapeSym : NavSym {
		/// <summary>
		/// Heading in radians; it starts as a random whole degree from 0 to 359 and is never
		/// persisted.
		/// </summary>
		float m_dir;
		int m_range;
		Color m_ptrPenColor;
		int m_ptrPenWidth;

		[Browsable(true), Category("Tape")]
		public int Range {
			get { return m_range; }
			set {
				m_range = value;
				Invalidate();
			}
		}

		[Browsable(true), Category("Pointer"),
		Editor(typeof(CustomColorEditor), typeof(System.Drawing.Design.UITypeEditor)),
		DisplayName("Pointer Color")]
		public Color PointerColor
		{
			get { return m_ptrPenColor; }
			set
			{
				m_ptrPenColor = value;
				Invalidate();
			}
		}


		[DisplayName("Pointer Width"), Browsable(true), Category("Pointer")]
		public int PointerWidth {
			get { return m_ptrPenWidth; }
			set {
				// Clamped to 1..10, so 0 becomes 1 and 15 becomes 10; ReadXml goes through this
				// setter too.
				m_ptrPenWidth = Math.Min(Math.Max(1, value), 10);
				Invalidate();
			}
		}
	

		public CompassTapeSym(PageBase parent)
			: base(parent, false, 0, 0, 200, 50) {
			visibleProperties.Remove("UseParentStyle");
			visibleProperties.Remove("CurrentStyle");
			visibleProperties.Add("FontSize");
			visibleProperties.Add("Direction");
			visibleProperties.Add("Range");
			visibleProperties.Add("PointerColor");
			visibleProperties.Add("PointerWidth");
			MinimumSize = new Size(60, 20);
			m_dir = (float)(Math.PI * (new Random().Next() % 360) / 180d);
			m_range = 180;
			m_canvas.SetBrushColor(Color.FromArgb(119, Core.Globals.COLOR_BLACK));
			m_canvas.SetPenColor(Core.Globals.COLOR_BLACK);
			m_canvas.SetTextColor(Core.Globals.COLOR_WHITE);
			m_ptrPenColor = Core.Globals.COLOR_YELLOW;
			m_ptrPenWidth = 3;
		}
		
		
		#region virtual member
		protected internal override Style GetParentStyle() {
			return null;
		}

		public override String ToString() {
			return "Compass Tape";
		}
		
		
		protected override void OnPaint(Graphics g) {
			// With no heading, nothing is drawn, not even the background.
			if (m_dir == Core.Globals.NODATA) return;

			// [m_dir] = radians
			float dir = (float)(m_dir * 180d/Math.PI);
			float rangeAngle = m_range;
			
			// measure using actual rendering
			Size textMetric = TextRenderer.MeasureText(
				g, " 999 ", m_canvas.GetFont(), new Size(),
				TextFormatFlags.NoClipping |
				TextFormatFlags.NoPrefix |
				TextFormatFlags.PreserveGraphicsClipping |
				TextFormatFlags.PreserveGraphicsTranslateTransform |
				TextFormatFlags.NoPadding
			);
			
			Core.CRect r = new Core.CRect(Bounds);
			
			// make sure this control has at least 3 times the text height
			if ((textMetric.Height * 3) < r.Height) {
				// A control taller than three text heights is cut to that band and centred: text
				// height 15 in a 50 px control gives a 45 px band that starts 2 px lower.
				r.Top = (r.Top + r.Bottom - (textMetric.Height * 3)) / 2;
				r.Bottom = r.Top + (textMetric.Height * 3);
			}

			int heightNoText = r.Height - textMetric.Height;
			int yBottom = r.Bottom - 1;
			// Long ticks start just below the text band and are at least 7 px tall; short ticks
			// reach three fifths as high and are at least 5 px. When the band is 7 px or more,
			// yText equals the long-tick top, so bottom-aligned labels sit on the ticks.
			int yLongTicks = r.Bottom - Math.Max(heightNoText, 7);
			int yShortTicks = r.Bottom - Math.Max((heightNoText * 3) / 5, 5);
			int yText = (r.Bottom - heightNoText + yLongTicks) / 2;

			// traveled degree angle step in pixels
			float pxPerDeg = rangeAngle / r.Width;
			// pxPerDeg actually holds degrees per pixel and sizePerDeg holds pixels per degree:
			// Range 180 over 200 px gives 0.9 and about 1.11.
			float sizePerDeg = r.Width / rangeAngle;

			// find the minimum frequency for the longest ticks
			int longTickFreq = GetAngleMarkFreq(textMetric.Width * pxPerDeg);

			// following values describe the screen pixels AND the degree values
			// but the screen pixels are the most important
			// at [ptrangeAngle] angle: [textMetric].Width + ([textMetric].Width/2)
			// visible range in pixels, and in degrees
			float ptrLeftDeg = dir - (rangeAngle / 2);
			while (ptrLeftDeg < 0f) ptrLeftDeg += 360f;

			// the next long tick [dif] and the right edge
			int firstLongTickDeg = GetNextAngleMark(ptrLeftDeg, longTickFreq);
			// Example with heading 10, Range 180 and a 30 px label: the label spans 27 degrees, so
			// marks fall every 30. The left edge, 10-90, wraps to 280. The first mark at or after
			// it is 300, so the loop runs up to 480. One period is then prepended so the loop
			// starts at 270 and also draws the partly visible mark on the left.
			int ptrRightDeg = firstLongTickDeg + (int)rangeAngle;

			// we need one more before and after
			firstLongTickDeg -= longTickFreq;

			// pixel step & frequency
			float tickStepInPix = longTickFreq * sizePerDeg;
			// At 1.11 px per degree a 30-degree period is 33.3 px. Six parts would be 5.6 px each,
			// so three parts of 11.1 px are used.
			int divisions = GetFreqDivisions(longTickFreq, sizePerDeg);
			float shortTickStepInPix = tickStepInPix / divisions;
			
			// save state
			Color clrBrush = m_canvas.GetBrushColor();
			Color clrPen = m_canvas.GetPenColor();
			Color clrText = m_canvas.GetTextColor();
			float fPenWidth = m_canvas.GetPenWidth();
			Core.Enums.TextAlign align = m_canvas.GetTextAlign();

			// begin
			m_canvas.SetSurface(g);
			Rectangle oldClip = m_canvas.GetSDLClipRectangle();
			m_canvas.SetSDLClipRectangle(Bounds);
			
			// background
			m_canvas.SetTextAlign(Core.Enums.TextAlign.TA_CENTER | Core.Enums.TextAlign.TA_BOTTOM);
			m_canvas.FillSolidRect(Bounds, clrBrush);
			bool outlined = (m_canvas.GetTextFlags() & (Core.Enums.FontFlags.FF_OUTLINE | Core.Enums.FontFlags.FF_OUTLINE2)) != 0;
			Color outlinedColor = m_canvas.GetOutlineColor();

			// start from maximum left, end in maximum right
			// [g] maximum left is computed, maximum right is [g]+[rangeAngle]
			string strVal;
			// This can start left of r.Left (270 against 280 is about 10.6 px left), which the
			// clip handles; the 0.5 rounds the later truncation to int.
			float screenPix = r.Left + (firstLongTickDeg - ptrLeftDeg) * sizePerDeg + 0.5f;
			int visiblePix;

			for (; firstLongTickDeg < ptrRightDeg; firstLongTickDeg += longTickFreq) {
				visiblePix = (int)screenPix;
				// screenPix advances one short step for every tick, long or short, so each period
				// covers divisions steps.
				screenPix += shortTickStepInPix;

				// longer tick
				if (outlined) {
					m_canvas.SetPenWidth(4f);
					m_canvas.SetPenColor(outlinedColor);
					m_canvas.MoveTo(visiblePix, yLongTicks);
					m_canvas.LineTo(visiblePix, yBottom);
				}

				m_canvas.SetPenWidth(2f);
				m_canvas.SetPenColor(clrText);
				m_canvas.MoveTo(visiblePix, yLongTicks + 1);
				m_canvas.LineTo(visiblePix, yBottom - 1);
				// Labels wrap modulo 360, and the four cardinal degrees show as letters.
				int longVal = firstLongTickDeg % 360;

				switch (longVal) {
					case 0:
						strVal = "N";
						break;
					case 90:
						strVal = "E";
						break;
					case 180:
						strVal = "S";
						break;
					case 270:
						strVal = "W";
						break;
					default:
						strVal = longVal.ToString();
						break;
				}


				m_canvas.ExtTextOut(visiblePix, yText, false, Bounds, strVal);

				// short ticks
				for (int cur = 1; cur < divisions; cur++) {
					visiblePix = (int)screenPix;
					screenPix += shortTickStepInPix;

					if (outlined) {
						m_canvas.SetPenWidth(4f);
						m_canvas.SetPenColor(outlinedColor);

						m_canvas.MoveTo(visiblePix, yShortTicks);
						m_canvas.LineTo(visiblePix, yBottom);
					}

					m_canvas.SetPenWidth(2f);
					m_canvas.SetPenColor(clrText);
					m_canvas.MoveTo(visiblePix, yShortTicks + 1);
					m_canvas.LineTo(visiblePix, yBottom - 1);
				}
			}
			
			// right edge partial, if any
			m_canvas.ExtTextOut((int)screenPix, yText, false, Bounds, (firstLongTickDeg % 360).ToString());
			
			// middle point
			int xMiddle = r.CenterPoint().X;
			m_canvas.SetPenColor(m_ptrPenColor);
			m_canvas.SetPenWidth(m_ptrPenWidth);
			m_canvas.MoveTo(xMiddle, r.Top);
			m_canvas.LineTo(xMiddle, r.Bottom);
			
			// current borders
			m_canvas.SetBrushColor(Core.Globals.COLOR_TRANSPARENT);
			m_canvas.SetPenColor(clrPen);
			m_canvas.SetPenWidth(fPenWidth);
			m_canvas.Rectangle(Bounds);
			
			// done
			m_canvas.SetBrushColor(clrBrush);
			m_canvas.SetTextAlign(align);
			m_canvas.SetSDLClipRectangle(oldClip);
		}
		
		public override void ReadXml(XmlReader reader) {
			// An empty element changes nothing. The other attributes pass through the property
			// setters, so the pointer width is clamped and the symbol repaints.
			if (reader.IsEmptyElement)
				return;
			
			reader.MoveToContent();
			ReadBaseAttr(reader);
			ReadColorAttr(reader);
			Range = Core.Tools.ReadIntAttrDef(reader, "range", m_range);
			PointerColor = Core.Tools.ReadColorAttrDef(reader, "ptrcolor", m_ptrPenColor);
			PointerWidth = Core.Tools.ReadIntAttrDef(reader, "ptrwidth", m_ptrPenWidth);
			ReadFontXml(reader);
		}

		public override void WriteXml(XmlWriter writer) {
			writer.WriteStartElement("compasstapesym");
			
			WriteBaseAttr(writer);
			WriteColorAttr(writer);
			
			writer.WriteAttributeString("range", m_range.ToString());
			writer.WriteAttributeString("ptrcolor", Core.Tools.ConvertToHex(m_ptrPenColor));
			writer.WriteAttributeString("ptrwidth", m_ptrPenWidth.ToString());
			
			WriteFontXml(writer);
			writer.WriteEndElement();
		}
		#endregion

		#region private member
		/// <summary>
		/// Maps a minimum label spacing in degrees to a mark interval. The floor is clamped to
		/// 5..90 and each 5-degree band picks one entry, so 27 gives index 5 and an interval of 30,
		/// while 3 is treated as 5 and gives 5.
		/// </summary>
		int GetAngleMarkFreq(float minDist) {
			int[] freqMap = { 
				5, 10, 15, 30, 30, 30, // 1-5, 6-10, 11-15, 16-20, 21-25, 26-30
				45, 45, 45, 90, 90, 90, 90, 90, 90, 90, 90, 90, // 31-35, 36-40, 41-45, 46-50, 51-55, 56-60, 61-65, 66-70, 71-75, 76-80, 81-85, 86-90
				180 // 91-95
			};
			int mapOfs = ((Math.Min(Math.Max(5, (int)Math.Floor(minDist)), 90) - 1) / 5);
			return freqMap[mapOfs];
		}

		/// <summary>
		/// Chooses, from a fixed set per interval, the most subdivisions that keep each part over 8
		/// px. A result of 1 means no short ticks, because the inner loop then never runs.
		/// </summary>
		int GetFreqDivisions(int freq, float pxPerDeg) {
			float degSize = freq * pxPerDeg;

			// try to achieve [8px/division] or greater
			switch (freq) {
				case 5:
					if (degSize / 5 > 8) return 5;
					break;
				case 10:
					if (degSize / 2 > 8) return 2;
					break;
				case 15:
					if (degSize / 3 > 8) return 3;
					break;
				case 30:
					if (degSize / 6 > 8) return 6;
					if (degSize / 3 > 8) return 3;
					break;
				case 45:
					if (degSize / 9 > 8) return 9;
					if (degSize / 3 > 8) return 3;
					break;
				case 90:
					if (degSize / 9 > 8) return 9;
					if (degSize / 3 > 8) return 3;
					break;
				case 180:
					if (degSize / 2 > 8) return 2;
					break;
			}

			// nothing
			return 1;
		}

		/// <summary>
		/// Smallest multiple of freq at or above ang: 280 with 30 gives 300, and 300 stays 300.
		/// </summary>
		int GetNextAngleMark(float ang, int freq) {
			return (int)Math.Ceiling(ang / freq) * freq;
		}
		#endregion
	}
}
