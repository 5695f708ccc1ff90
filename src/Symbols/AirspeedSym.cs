/*
 * Paints a circular speed dial and saves its arc layout as XML. OnPaint picks a unit label, scale
 * factor and tick spacing from SPEED_UNIT, then draws these in order: an outer circle, two
 * concentric coloured tapes, ticks with labels, the units caption, a start tick, a red limit tick
 * and a needle. Every band limit and the needle value are fixed constants, scaled only for the
 * tick labels. ArcStart and ArcRange decide where the scale begins and how far it sweeps, and they
 * are the only layout values written to or read from XML besides base, colour and font data.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Xml;
using System.Collections.Generic;
using GalveDex;
using GalveDex.GUI.Drawing;
using GalveDex.GUI.Editors;
using RangeFormatEditor = GalveDex.GUI.Editors.RangeFormatEditor;
using GalveDex.Core.Enums;
using GalveDex.XML.Structure.Base;
using GalveDex.Symbols.Base;
using GalveDex.Core;

namespace GalveDex.Symbols
{
	[Serializable()]
	class AirspeedSym : NavSym
	{
		/// <summary>
		/// Scale limits in the unconverted unit. The m/s case uses factor 1, so the other factors
		/// (for example 3.6 for km/h) convert from these values.
		/// </summary>
		private const float MIN_SPEED = 20.590897f;
		private const float MAX_SPEED = 133.84084f;

		private int m_iStartAngle;
		private int m_iRangeAngle;
		private float m_fSpeed;

		[DisplayName("Arc Start")]
		[Category("Layout")]
		public int ArcStart
		{
			get { return m_iStartAngle; }
			// Clamped to 0..359 degrees, so XML input or the property grid can't place the start
			// outside one turn.
			set	{ this.SetProperty<int>("ArcStart", ref m_iStartAngle, Math.Min(Math.Max(0, value), 359), null);}
		}

		[Category("Layout")]
		[DisplayName("Arc Range")]
		public int ArcRange
		{
			get { return m_iRangeAngle; }
			// Clamped to 225..350 degrees, which always leaves a gap of 10 to 135 degrees at the
			// bottom of the dial.
			set { this.SetProperty<int>("ArcRange", ref m_iRangeAngle, Math.Min( Math.Max(225, value), 350), null);}
		}

        private UnitsSpeed spdunit = UnitsSpeed.Kts;

		public AirspeedSym(PageBase parentPage):base(parentPage,false,0,0,150,150)
		{
            // Replaces the inherited list, so only these six properties are offered for editing.
            visibleProperties.Clear();
			visibleProperties.AddRange(new string[4] { "Location", "Size", "BackgroundColor", "BorderColor"});
			visibleProperties.AddRange(new string[2] { "ArcStart", "ArcRange" });

			this.MinimumSize = new Size(100, 100);
			m_iStartAngle = 15;
			m_iRangeAngle = 330;
			m_fSpeed = 67.43519f;
			m_canvas.SetPenColor(Globals.COLOR_WHITE);
			m_canvas.SetBrushColor(Globals.COLOR_BLACK);
		}

		/// <summary>
		/// Angle is in radians; both results are returned through the ref parameters.
		/// </summary>
		private void sincos(double angle,ref double sin,ref double cos)
		{
			sin = Math.Sin(angle);
			cos = Math.Cos(angle);
		}

        public UnitsSpeed SPEED_UNIT
        {
            get
            {
                return this.spdunit;
            }
            set
            {
                this.spdunit = value;
				Invalidate();
            }
        }

		protected override void OnPaint(Graphics g)
		{
            double SpeedConvert;
            string strSpeed;
            ushort TickDist = 5;
            byte TextPeriod = 1;
            // Only the label and tick spacing depend on the unit; the needle and band positions do
            // not. Any unlisted unit falls back to knots.
            switch (SPEED_UNIT)
            {
                case UnitsSpeed.Kph:
                    strSpeed = "kmh";
                    SpeedConvert = 3.6;
                    TickDist = 10;
                    TextPeriod = 5;
                    break;
                case UnitsSpeed.Kts:
                    strSpeed = "kts";
                    SpeedConvert = 1.942606;
                    TickDist = 10;
                    TextPeriod = 2;
                    break;
                case UnitsSpeed.Mph:
                    strSpeed = "mph";
                    SpeedConvert = 2.236937682;
                    TickDist = 10;
                    TextPeriod = 2;
                    break;
                case UnitsSpeed.Ms:
                    strSpeed = "m/s";
                    SpeedConvert = 1;
                    TickDist = 5;
                    TextPeriod = 2;
                    break;
                default:
                    strSpeed = "kts";
                    SpeedConvert = 1.942606;
                    TickDist = 10;
                    TextPeriod = 2;
                    break;
            }
            CRect r = new CRect(this.Bounds);

            float fMinSpeed = (float)(MIN_SPEED * SpeedConvert);
            float fMaxSpeed = (float)(MAX_SPEED * SpeedConvert);

			// The canvas state is saved here and restored at the end, so the colour, width and
			// alignment changes below don't leak into later painting.
			Color pen = m_canvas.GetPenColor();
			Color brush = m_canvas.GetBrushColor();
			Color text = m_canvas.GetTextColor();
			float width = m_canvas.GetPenWidth();
			TextAlign align = m_canvas.GetTextAlign();

			m_canvas.SetSurface(g);

			Point ptCenter = r.CenterPoint();
			sArcTapePlacementInfo spi = default(sArcTapePlacementInfo);
			spi.x = ptCenter.X - r.Left;
			spi.y = ptCenter.Y - r.Top;
			// For the default 150x150 size: r = 75 and the tape width is 75/9 = 8. The first tape
			// is centred at radius 71 and the second at 63.
			spi.r = Math.Min(r.Width,r.Height)/2;

			// Outer Border
			m_canvas.Circle(ptCenter.X,ptCenter.Y,spi.r);
			int iTapeWidth = spi.r/9;
			spi.r -= iTapeWidth/2;

			// Ranges
			m_canvas.SetPenColor(Globals.COLOR_TRANSPARENT);
			m_canvas.SetBrushColor(Globals.COLOR_TRANSPARENT);
			double dWhite = 24.999999993;
			double dYellow = 37.4999999895;
			double dWhiteEnd = 62.4999999825;
			double dGreen = 74.999999979;
			double dBlue = 104.1666666375;
			
			GaugeTape tape1 = new GaugeTape();
            // Adjacent breakpoints form bands. MIN..dYellow is transparent, dYellow..dGreen is
            // green, dGreen..dBlue is yellow and dBlue..MAX is transparent.
            float[] vfTC = { MIN_SPEED, (float)dYellow, (float)dGreen, (float)dBlue, MAX_SPEED };
			Color[] vcol = { Globals.COLOR_TRANSPARENT, Globals.COLOR_GREEN, Globals.COLOR_YELLOW, Globals.COLOR_TRANSPARENT };

            for (int rc = 0; rc < 4; ++rc)
            {
                // Each band is clamped to the scale limits, and an empty or inverted band is
                // skipped rather than drawn.
                float fMin = Math.Max(vfTC[rc], MIN_SPEED);
                float fMax = Math.Min(vfTC[rc + 1], MAX_SPEED);
                if (fMin < fMax)
                    tape1.Ranges.Add(new RangeFormatEditor.FilledRange(vcol[rc], fMin, fMax, RangeFormatEditor.eRangeFlag.None));
            }
			tape1.Shaded = true;
			tape1.Width = (ushort)iTapeWidth;
            tape1.DrawArc(ref m_canvas, r, m_iStartAngle, m_iRangeAngle, spi);

			GaugeTape tape2 = new GaugeTape();
            float[] vfTS = { MIN_SPEED, (float)dWhite, (float)dWhiteEnd, MAX_SPEED };
			vcol = new Color[3] {Globals.COLOR_TRANSPARENT,Globals.COLOR_WHITE,Globals.COLOR_TRANSPARENT};
            for (int rc = 0; rc < 3; ++rc)
            {
                float fMin = Math.Max(vfTS[rc], MIN_SPEED);
                float fMax = Math.Min(vfTS[rc + 1], MAX_SPEED);
                if (fMin < fMax)
                    tape2.Ranges.Add(new RangeFormatEditor.FilledRange(vcol[rc], fMin, fMax, RangeFormatEditor.eRangeFlag.None));
            }
			tape2.Shaded = true;
			tape2.Width = (ushort)iTapeWidth;
			// Moves inward by one full tape width so the white tape sits just inside the first
			// tape without overlapping it.
			spi.r -= iTapeWidth;
			tape2.DrawArc(ref m_canvas, r, m_iStartAngle, m_iRangeAngle, spi);
			
			// Display units!
			m_canvas.SetFont(CCanvas.GetFont(spi.r/5));
			m_canvas.SetTextColor(pen);

			GaugeMarkers marks = new GaugeMarkers();
			marks.color = pen;
			marks.textPeriod = TextPeriod;
			marks.textOffset = (short)(-3*iTapeWidth);
			marks.tickSize = (ushort)(3 * iTapeWidth / 2);
			marks.tickDistance = TickDist;
			marks.tickOffset = (sbyte)(-marks.tickSize/2);
            // Ticks sit on the outer tape's centre radius. Degrees per unit are computed in
            // converted units, so labels stay aligned with the unconverted needle maths, because
            // both scales are linear.
            marks.DrawCircular(ref m_canvas, ptCenter, m_iStartAngle, m_iRangeAngle, spi.r + iTapeWidth, fMinSpeed, fMaxSpeed, m_iRangeAngle / (fMaxSpeed - fMinSpeed));

			// Units text
			m_canvas.SetTextAlign(TextAlign.TA_CENTER | TextAlign.TA_BASELINE);
			m_canvas.ExtTextOut(ptCenter.X, ptCenter.Y + spi.r / 3, false,r.ToRectangle(),strSpeed);

			// Start tick
			double dAngleOffset = MIN_SPEED * (m_iRangeAngle / 113.24994f);
			double dDegreesOff = (360 - m_iRangeAngle) / 2d;
			double dAngleOff = Math.Min(dAngleOffset, dDegreesOff);
			double dTickAngle = m_iStartAngle - dAngleOff;
		
			double fSin=0,fCos=0;
			// Subtracting 90 makes 0 degrees point straight up. Angles grow clockwise because
			// screen y increases downward.
			this.sincos( (dTickAngle-90)*(Math.PI / 180.0),ref fSin,ref fCos);

			int length = spi.r + iTapeWidth;
			m_canvas.MoveTo(ptCenter.X+(int)(fCos*length),ptCenter.Y+(int)(fSin*length));
			length -= marks.tickSize;
			m_canvas.LineTo(ptCenter.X+(int)(fCos*length),ptCenter.Y+(int)(fSin*length));

			// With defaults the limit sits at (104.17 - 20.59) * 2.914 + 15, which is about 258.5
			// degrees. The tick spans one tape width either side of the inner tape radius.
			if(MIN_SPEED < dBlue && dBlue < MAX_SPEED) // Red tick at the upper limit
			{
				// Drawn straight on the Graphics object, so its width is at least 2 pixels
				// regardless of canvas pen settings.
				Pen p = new Pen(Globals.COLOR_RED,Math.Max(2,iTapeWidth/3));
				double dPos = (dBlue - MIN_SPEED)*(m_iRangeAngle/113.24994f) + m_iStartAngle;
				this.sincos( (dPos-90)*(Math.PI / 180.0),ref fSin,ref fCos);	
				
				PointF point1 = new PointF((float)fCos*(spi.r-iTapeWidth),(float)fSin*(spi.r-iTapeWidth));
				PointF point2 = new PointF((float)fCos*(spi.r+iTapeWidth),(float)fSin*(spi.r+iTapeWidth));
				g.DrawLine(p,ptCenter.X+point1.X,ptCenter.Y+point1.Y,ptCenter.X+point2.X,ptCenter.Y+point2.Y);
				m_canvas.SetPenWidth(1);
			}

			// Speed Pointer
			float speed = Math.Min( Math.Max(MIN_SPEED, m_fSpeed), MAX_SPEED);
			GaugePointer pointer = new GaugePointer();
			pointer.Shape = GaugePointerShape.Long;
			pointer.fill = pen;
			pointer.outline = brush;
			pointer.PrepareForRotation(spi.r);
			// Uses the same degrees-per-unit mapping as the ticks, minus 180 for the pointer's
			// rotation reference. For the default speed: (67.44 - 20.59) * 2.914 + 15 - 180 is
			// about -28.5.
			pointer.DrawRotated(ref m_canvas, ptCenter, (speed-MIN_SPEED)*(m_iRangeAngle/113.24994f) + m_iStartAngle - 180f);

			m_canvas.SetPenColor(pen);
			m_canvas.SetBrushColor(brush);
			m_canvas.SetTextColor(text);
			m_canvas.SetPenWidth(width);
			m_canvas.SetTextAlign(align);
		}

		public override void ReadXml(XmlReader reader)
		{
			reader.MoveToContent();
			this.ReadBaseAttr(reader);
			this.ReadColorAttr(reader);
			// Values are assigned through the properties, so the same clamping applies to loaded
			// values.
			this.ArcStart = Tools.ReadIntAttrDef(reader,"arcstart",this.ArcStart);
			this.ArcRange = Tools.ReadIntAttrDef(reader,"arcrange",this.ArcRange);
			this.ReadFontXml(reader);
		}

		public override void WriteXml(System.Xml.XmlWriter writer)
		{
			// The attributes written here are the ones ReadXml reads back.
			writer.WriteStartElement("airspeedsym");
			this.WriteBaseAttr(writer);
			this.WriteColorAttr(writer);
			writer.WriteAttributeString("arcstart",this.ArcStart.ToString());
			writer.WriteAttributeString("arcrange",this.ArcRange.ToString());
			this.WriteFontXml(writer);
			writer.WriteEndElement();
		}

		protected internal override Style GetParentStyle()
		{
			// Returns null, so this symbol has no parent style.
			return null;
		}

		public override string ToString()
		{
			return "Airspeed";
		}

	}
}
