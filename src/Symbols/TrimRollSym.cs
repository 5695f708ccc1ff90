/*
 * Draws a trim gauge as an arc: a shaded tape swept through a configurable angle centered on the
 * top, ticks along it, a green radial line at Mark, a rotating deltoid pointer at Value and a
 * one-decimal readout above. Setters store their value, raise m_bRefreshRanges when the tape range
 * or colors change, and call Invalidate. OnPaint then rebuilds the single FilledRange only when
 * that flag is set or Mark has moved since the last paint. With CenterMarker on, the window keeps
 * its span but is centered on Mark. When Value is Globals.NODATA, a red cross replaces the pointer
 * and dashes replace the readout.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Xml;

using GalveDex.Core;
using GalveDex.Core.Converters;
using GalveDex.GUI.Editors;
using GalveDex.GUI.Editors.ColorEditor;
using GalveDex.GUI.Editors.RangeFormatEditor;
using GalveDex.Symbols.Base;
using GalveDex.Core.Enums;
using GalveDex.XML.Structure.Base;


namespace GalveDex.Symbols
{
	[Serializable]
	class TrimRollSym : NavSym
	{
		private GaugeTape			m_tape				= new GaugeTape();
		private GaugeMarkers		m_markers			= new GaugeMarkers();
		private GaugePointer		m_pointer			= new GaugePointer();

		/// <summary>
		/// Value shown by the rotating pointer and the numeric readout; Globals.NODATA switches
		/// both to the no-value cross.
		/// </summary>
		private float				val					= 0;
		/// <summary>
		/// Value of the green radial line; Globals.NODATA hides it and disables centering.
		/// </summary>
		private float				mark				= 0;
        
        private int					m_iMinVal			= 0;
        private int					m_iMaxVal			= 0;
        /// <summary>
        /// Total sweep of the arc in degrees, clamped to 30..180 by the Angle setter; the arc runs
        /// from minus half of it to plus half.
        /// </summary>
        private int					m_iAngle			= 0;
		private int					m_iMarkWidth		= 0;
		private bool				m_bCenterMarker		= false;

		/// <summary>
		/// Mark as it was at the previous paint; compared with mark to decide whether to rebuild
		/// the range, and also the value the green line is drawn from.
		/// </summary>
		private float				m_fMarkVal;
		/// <summary>
		/// Set by any change affecting the tape's FilledRange bounds or its brush color; cleared
		/// once OnPaint rebuilds the range.
		/// </summary>
		private bool				m_bRefreshRanges	= false;
        
        public TrimRollSym(PageBase parentPage) : base (parentPage, false, 0, 0, 120, 100)
		{
            m_canvas.SetBrushColor(Color.FromArgb(91, 91, 91));
            m_canvas.SetPenColor(Color.FromArgb(112, 183, 183, 183));
            m_canvas.SetTextAlign(TextAlign.TA_CENTER | TextAlign.TA_BASELINE);

            m_iMinVal							= -14;
            m_iMaxVal							= 14;
            m_iAngle							= 60;
            m_iMarkWidth						= 2;
            m_bCenterMarker						= false;
            
            m_fMarkVal							= Globals.NODATA;
            
            m_tape.EndCap						= true;
            m_tape.StartCap						= true;
            m_tape.Shaded						= true;
            m_tape.Width						= 15;
            // An empty 0..0 range makes Ranges[0] exist until the first paint replaces it.
            m_tape.Ranges						= new System.Collections.Generic.List<FilledRange>();
            m_tape.Ranges.Add(
				new FilledRange(m_canvas.GetBrushColor(), 0, 0, eRangeFlag.None));
            m_bRefreshRanges					= true;
            
            m_markers.lineShow					= false;
            m_markers.textPeriod				= 0;
            m_markers.tickDistance				= 5;

            m_pointer.Shape						= GaugePointerShape.Deltoid;
            m_pointer.outline					= Color.FromArgb(79, 255, 255, 255);
            m_pointer.fill						= Color.FromArgb(153, 153, 153);

            // The base background and border colors are hidden; TapeBackground and TapeBorder
            // reuse the canvas brush and pen instead.
            visibleProperties.Remove("BackgroundColor");
            visibleProperties.Remove("BorderColor");
            VisibleProperties.AddRange(new string[]
	            { "FontSize",
				  "TapeBackground",
				  "TapeBorder",
				  "PointerOutline",
				  "PointerFill",
				  "TickColor",
				  "MinValue",
				  "MaxValue",
				  "Angle",
				  "TapeWidth",
				  "MarkerWidth",
				  "CenterMarker" });

            MinimumSize = new System.Drawing.Size(30, 30);
        }

		protected override void OnPaint(Graphics g)
		{
			m_canvas.SetSurface(g);

            // save pen/brush states so we can play around with
            Color BrushColor				= m_canvas.GetBrushColor();
            Color PenColor					= m_canvas.GetPenColor();

            // calculate half angle (actual angle is maintined on the left side of the gauge)
			int HalfAngle					= 0 - this.m_iAngle / 2;

			// initialize the bounding rectangles for title and diagram
			CRect rcTitle					= new CRect(Bounds.Left,
														Bounds.Top,
														Bounds.Right,
														Bounds.Top + (int) m_canvas.GetFont().Size);
			// HalfAngle is the arc's start angle, minus half the sweep with integer division:
			// Angle 60 gives -30, and Angle 45 gives -22. The title strip is one font-size tall at
			// the top, and the diagram takes the rest below it.
			CRect rcDiagram					= new CRect(Bounds.Left,
														rcTitle.Bottom,
														Bounds.Right,
														Bounds.Bottom);

			// determine if we need to redraw the ranges
			float fMinV, fMaxV;
			// Example with CenterMarker on, range -14..14 and Mark 2: halfRange is 14, so the
			// window becomes -12..16. Otherwise the configured -14..14 is used.
			if (m_bRefreshRanges || mark != m_fMarkVal)
			{
				if (this.m_bCenterMarker && this.mark != Globals.NODATA)
				{
					float halfRange = (m_iMaxVal - m_iMinVal) * 0.5f;
					fMinV = this.mark - halfRange;
					fMaxV = this.mark + halfRange;
				}
				else
				{
					fMinV = this.m_iMinVal;
					fMaxV = this.m_iMaxVal;
				}

				// update range
				m_tape.Ranges.Clear();
				// The range is rebuilt with the current brush color, and ForceRedraw makes the
				// tape regenerate for the new bounds.
				m_tape.Ranges.Add(new FilledRange(m_canvas.GetBrushColor(), fMinV, fMaxV, eRangeFlag.None));
                m_tape.ForceRedraw();
                m_bRefreshRanges = false;
			}
			else
			{
				// Nothing changed, so the bounds from an earlier paint are read back from the
				// single range.
				fMinV = m_tape.Ranges[0].min;
				fMaxV = m_tape.Ranges[0].max;
			}
			// Recorded before drawing because the marker test below reads m_fMarkVal rather than
			// mark.
			this.m_fMarkVal = mark;
			
			// draw needle tape
			sArcTapePlacementInfo tapeInfo = m_tape.DrawArc(ref m_canvas,
															rcDiagram,
															HalfAngle,
															m_iAngle,
															null);
			// Arc center in canvas coordinates, since tapeInfo.x and y are relative to the
			// diagram. Below, tapeInfo.r is used as the radius the tape starts from, with the tape
			// occupying Width pixels inward.
			Point ptCenter	= new Point(tapeInfo.x + rcDiagram.Left, tapeInfo.y + rcDiagram.Top);
            
            // draw markers
            float fSweepPerTick = this.m_iAngle / (float)(fMaxV - fMinV);
			// fSweepPerTick is degrees of arc per value unit; the default 60 degrees over -14..14
			// gives about 2.14. Ticks are half the tape width long and placed on the tape's middle
			// radius.
			m_markers.tickSize = (ushort) (m_tape.Width / 2);
			m_markers.DrawCircular(ref m_canvas,
								   ptCenter,
								   HalfAngle,
								   m_iAngle,
								   tapeInfo.r - m_tape.Width / 2,
								   fMinV,
								   fMaxV,
								   fSweepPerTick);
            
            // draw tape markers
            if (this.m_fMarkVal != Globals.NODATA && m_fMarkVal >= fMinV && m_fMarkVal <= fMaxV)
			{
				// Angle of Mark along the arc; the -90 turns the arc's zero into straight up on a
				// y-down screen. With defaults and Mark 0: -30 + 14 * 2.14 - 90 = -90 degrees, so
				// cos is 0 and sin is -1, giving a line pointing up from the center.
				double Radians = (HalfAngle + (this.m_fMarkVal - fMinV) * fSweepPerTick - 90) * GUI.Drawing.CCanvas.DEG2RAD;
                double sinA = Math.Sin(Radians);
                double cosA = Math.Cos(Radians);
                m_canvas.SetPenWidth(m_iMarkWidth);
                m_canvas.SetPenColor(Globals.COLOR_GREEN);
                int r = tapeInfo.r;
                // The line runs radially across the tape, from radius r inward by the tape width.
                m_canvas.MoveTo(ptCenter.X + (int) (cosA * r), ptCenter.Y + (int) (sinA * r));
                r -= m_tape.Width;
                m_canvas.LineTo(ptCenter.X + (int) (cosA * r), ptCenter.Y + (int) (sinA * r));
                m_canvas.SetPenWidth(1);
			}

			// draw the pointer that points to the needle's position in the tape
            string strBody = "";
			// Without a value, no pointer or number is drawn, and the else branch paints a red
			// cross instead.
			if (val != Globals.NODATA)
			{
				// prepare the pointer if needed to match size of tape
				if (m_pointer.NeedsPrepare())
				{
					// The pointer is scaled to 70 and offset by the remaining 30 percent of the
					// inner radius; for example, r = 40 gives Offset 40 - 28 = 12.
					m_pointer.Scale		= 70;
					int r				= tapeInfo.r - m_tape.Width;
					m_pointer.Offset	= (short) (r - ((r * 70) / 100));
					m_pointer				.PrepareForRotation(r);
				}

				// draw the tape pointer (based on the provided tape placement info)
				m_pointer.DrawRotated(
					ref m_canvas,
					ptCenter,
					HalfAngle + (System.Math.Min(System.Math.Max(fMinV, this.val), fMaxV) - fMinV) * fSweepPerTick - 180);

				// set text for viewer
				if (val < 0) strBody								+= "-";
				// The sign is added separately because the digits come from absolute values, and
				// the decimal is truncated, not rounded: -0.35 gives -0.3 and 12.37 gives 12.3.
				strBody													+= ((int) Math.Abs(val)) + "." + ((int) Math.Abs(val * 10) % 10);
			}
			else
			{
				// pointer not valid, draw diagonal X marker (no value present)
				strBody													= "---";
				// The cross spans the bounds inset by 5 pixels in red with a 3-pixel pen; the pen
				// color is restored at the end of OnPaint.
				m_canvas.SetPenColor(Globals.COLOR_RED);
				m_canvas.SetPenWidth(3);
				m_canvas.MoveTo(Bounds.Left + 5, Bounds.Top + 5);
				m_canvas.LineTo(Bounds.Right - 5, Bounds.Bottom - 5);
				m_canvas.MoveTo(Bounds.Left + 5, Bounds.Bottom - 5);
				m_canvas.LineTo(Bounds.Right - 5, Bounds.Top + 5);
			}

			// draw textual representation above gauge
			m_canvas.ExtTextOut(true, rcTitle.ToRectangle(), strBody);

			// restore pen/brush
			m_canvas.SetBrushColor(BrushColor);
			// Restoring matters because TapeBackground and TapeBorder read the canvas brush and
			// pen, which the green marker and red cross change.
			m_canvas.SetPenColor(PenColor);
		} // END OnPaint

		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			// The pointer was prepared against the tape's radius, so it is refreshed after every
			// size change.
			m_pointer.Refresh();
		} // END OnResize


		[Category("Test")]
		public float Value
		{
			get { return this.val; }
			set
			{
				this.val								= value;
				// Pointer and readout are both derived from val on each paint, so only a repaint
				// is needed.
				Invalidate();
			}
		} // END val


		[TypeConverter(typeof(FloatNodataConverter)), Category("Test")]
		public float Mark
		{
			get { return this.mark; }
			set
			{
				this.mark								= value;
				// On the repaint, mark differs from m_fMarkVal and the window is rebuilt, which
				// lets CenterMarker follow it.
				Invalidate();
			}
		} // END mark


		[Browsable(true),
		 Editor(typeof(CustomColorEditor), typeof(UITypeEditor)),
		 DisplayName("Background"),
		 Category("Color")]
		public Color TapeBackground
		{
			get { return m_canvas.GetBrushColor(); }
			set
			{
				m_canvas.SetBrushColor(value);
				// The brush color is captured in the FilledRange, so the range must be rebuilt to
				// show the new fill.
				m_bRefreshRanges						= true;
				Invalidate();
			}
		} // END TapeBackground

		[Browsable(true),
		 Editor(typeof(CustomColorEditor), typeof(UITypeEditor)),
		 DisplayName("Border"),
		 Category("Color")]
		public Color TapeBorder
		{
			get { return m_canvas.GetPenColor(); }
			set
			{
				m_canvas.SetPenColor(value);
				// Flags a rebuild so the tape is regenerated with the new pen.
				m_bRefreshRanges						= true;
				Invalidate();
			}
		} // END TapeBorder
		
		[Editor(typeof(CustomColorEditor), typeof(UITypeEditor)),
		 DisplayName("Pointer Outline"),
		 Category("Color")]
		public Color PointerOutline
		{
			get { return m_pointer.outline; }
			set
			{
				m_pointer.outline						= value;
				Invalidate();
			}
		} // END PointerOutline

		[Editor(typeof(CustomColorEditor), typeof(UITypeEditor)),
		 DisplayName("Pointer Fill"),
		 Category("Color")]
		public Color PointerFill
		{
			get { return m_pointer.fill; }
			set
			{
				m_pointer.fill							= value;
				Invalidate();
			}
		} // END PointerFill
		
		[Editor(typeof(CustomColorEditor), typeof(UITypeEditor)),
		 DisplayName("Ticks"),
		 Category("Color")]
		public Color TickColor
		{
			get { return m_markers.color; }
			set
			{
				m_markers.color = value;
				Invalidate();
			}
		} // END TickColor
        
        
		[DisplayName("Minimum Value"), Category("Tape")]
		public int MinValue
		{
			get { return this.m_iMinVal; }
			set
			{
				// A value not below MaxValue is ignored, keeping the span nonzero for
				// fSweepPerTick. To move the range above the current maximum, raise MaxValue
				// first.
				if (value >= m_iMaxVal) return;
				m_iMinVal								= value;
				m_bRefreshRanges						= true;
				Invalidate();
			}
		} // END MinValue

		[DisplayName("Maximum Value"), Category("Tape")]
		public int MaxValue
		{
			get { return this.m_iMaxVal; }
			set
			{
				// Mirrors MinValue: a maximum not above MinValue leaves the range unchanged.
				if (m_iMinVal >= value) return;
				m_iMaxVal = value;
				m_bRefreshRanges						= true;
				Invalidate();
			}
		} // END MaxValue

		[DisplayName("Angle"), Category("Tape")]
		public int Angle
		{
			get { return this.m_iAngle; }
			set
			{
				// Clamped to 30..180 degrees. The pointer is refreshed and the tape forced to
				// regenerate because the arc geometry changes, while the value range itself stays
				// as it is.
				this.m_iAngle							= System.Math.Min(System.Math.Max(30, value), 180);
				m_pointer.Refresh();
				m_tape.ForceRedraw();
				Invalidate();
			}
		} // END m_iAngle

		[DisplayName("Width"), Category("Tape")]
		public int TapeWidth
		{
			get { return this.m_tape.Width; }
			set
			{
				// Clamped to 5..50 before the ushort cast; the pointer is refreshed because its
				// radius is derived from the tape width.
				m_tape.Width							= (ushort) System.Math.Min(System.Math.Max(5, value), 50);
				m_pointer.Refresh();
				Invalidate();
			}
		} // END TapeWidth

		[DisplayName("Marker Thickness"), Category("Tape")]
		public int MarkerWidth
		{
			get { return this.m_iMarkWidth; }
			set
			{
				// Clamped to 1..10 pixels and used as the pen width of the green radial line.
				m_iMarkWidth							= System.Math.Min(System.Math.Max(1, value), 10);
				Invalidate();
			}
		} // END MarkerWidth

		[DisplayName("Marker in Center"), Category("Tape"), TypeConverter(typeof(YesNoConverter))]
		public bool CenterMarker
		{
			get { return this.m_bCenterMarker; }
			set
			{
				m_bCenterMarker							= value;
				// Switching centering changes the window bounds, so the range is rebuilt.
				m_bRefreshRanges						= true;
				Invalidate();
			}
		} // END CenterMarker

		public override void ReadXml(XmlReader reader)
        {
	        // An empty element returns before any attribute is read, so the constructor defaults
	        // remain.
	        if (reader.IsEmptyElement) return; reader.MoveToContent();
            ReadBaseAttr(reader);
            ReadColorAttr(reader);
			// Each read falls back to the current field value when its attribute is absent.
			m_pointer.outline							= Tools.ReadColorAttrDef	(reader, "poutline", m_pointer.outline);
			m_pointer.fill								= Tools.ReadColorAttrDef	(reader, "pfill", m_pointer.fill);
			m_markers.color								= Tools.ReadColorAttrDef	(reader, "mticks", m_markers.color);
            m_iMinVal									= Tools.ReadIntAttrDef		(reader, "minval", m_iMinVal);
            m_iMaxVal									= Tools.ReadIntAttrDef		(reader, "maxval", m_iMaxVal);
            m_iAngle									= Tools.ReadIntAttrDef		(reader, "angle", m_iAngle);
            m_iMarkWidth								= Tools.ReadIntAttrDef		(reader, "mwidth", m_iMarkWidth);
            m_bCenterMarker								= Tools.ReadBoolAttrDef		(reader, "mcentr",m_bCenterMarker);
            // Range and centering take effect on the next paint through the rebuild flag; a loaded
            // angle needs the tape regenerated as well.
            m_bRefreshRanges							= true;
            ReadFontXml(reader);

			// enure we regenerate needle tape
			m_tape.ForceRedraw();
        } // END ReadXml

		public override void WriteXml(XmlWriter writer)
		{
			// Attribute names written here must match those read in ReadXml for a round trip to
			// restore the same settings.
			writer.WriteStartElement("trimrollsym");
			WriteBaseAttr(writer);
			WriteColorAttr(writer);
			writer.WriteAttributeString("poutline", Tools.ConvertToHex(m_pointer.outline));
			writer.WriteAttributeString("pfill", Tools.ConvertToHex(m_pointer.fill));
			writer.WriteAttributeString("mticks", Tools.ConvertToHex(m_markers.color));
			writer.WriteAttributeString("minval", m_iMinVal.ToString());
			writer.WriteAttributeString("maxval", m_iMaxVal.ToString());
			writer.WriteAttributeString("angle", m_iAngle.ToString());
			writer.WriteAttributeString("mwidth", m_iMarkWidth.ToString());
			// Written with Tools.BoolToString01 and read back by Tools.ReadBoolAttrDef.
			writer.WriteAttributeString("mcentr", Tools.BoolToString01(m_bCenterMarker));
			WriteFontXml(writer);
			writer.WriteEndElement();
		} // END WriteXml

		protected internal override Style GetParentStyle()
		{
			// Returns null, so this symbol supplies no parent style.
			return null;
		}

		public override string ToString()
		{
			// Fixed display name for the symbol.
			return "Trim Roll";
		} // END ToString

    } // END TrimRollSym
} // END GalveDex.Symbols
