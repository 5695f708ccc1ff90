/*
 * Draws a vertical trim tape gauge: a shaded bar filled from a configurable minimum to maximum,
 * tick marks along it, a green line at the Mark value, a deltoid pointer at the Value position and
 * a caption strip below. Property setters store their value, raise m_bRefreshRanges where the
 * tape's range or colors change, and call Invalidate. OnPaint then rebuilds the tape's single
 * FilledRange only when that flag is set or Mark has moved since the last paint. With CenterMarker
 * on, the window keeps the configured span but slides so Mark sits in its middle. ReadXml and
 * WriteXml persist colors, range, marker width and centering under matching attribute names.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Xml;

using GalveDex.Core;
using GalveDex.Core.Converters;
using GalveDex.GUI.Editors;
using GalveDex.GUI.Editors.RangeFormatEditor;
using GalveDex.GUI.Editors.ColorEditor;
using GalveDex.Core.Enums;
using GalveDex.Symbols.Base;
using GalveDex.XML.Structure.Base;


namespace GalveDex.Symbols
{
	[Serializable]
	class TrimPitchSym : NavSym
	{
		private GaugeTape			m_tape				= new GaugeTape();
		private GaugeMarkers		m_markers			= new GaugeMarkers();
		private GaugePointer		m_pointer			= new GaugePointer();

		/// <summary>
		/// Value the pointer follows; its on-screen position is derived from it through
		/// GaugeSym.MapValueToRange on every paint.
		/// </summary>
		private float				val					= 0;
		/// <summary>
		/// Value of the green reference line; Globals.NODATA hides the line and disables centering.
		/// </summary>
		private float				mark				= 0;
        
        private int					m_iMinVal			= 0;
        private int					m_iMaxVal			= 0;
		private int					m_iMarkWidth		= 0;
		private bool				m_bCenterMarker		= false;

		/// <summary>
		/// Mark as it was at the previous paint; OnPaint compares it with mark to decide whether
		/// the range must be rebuilt, and it starts at Globals.NODATA.
		/// </summary>
		private float				m_fMarkVal;
		/// <summary>
		/// Set by any change that affects the tape's FilledRange, meaning its bounds or its brush
		/// color, which is captured when the range is created; cleared once OnPaint rebuilds it.
		/// </summary>
		private bool				m_bRefreshRanges	= false;
        
        public TrimPitchSym(PageBase parentPage) : base (parentPage, false, 0, 0, 50, 120)
		{
            m_canvas.SetBrushColor(Color.FromArgb(91, 91, 91));
            m_canvas.SetPenColor(Color.FromArgb(112, 183, 183, 183));
            m_canvas.SetTextAlign(TextAlign.TA_CENTER | TextAlign.TA_BASELINE);

            m_iMinVal							= -16;
            m_iMaxVal							= 16;
            m_iMarkWidth						= 2;
            m_bCenterMarker						= false;
            
            m_fMarkVal							= Globals.NODATA;
            
            m_tape.EndCap						= true;
            m_tape.StartCap						= true;
            m_tape.Shaded						= true;
            m_tape.Width						= 15;
            // The tape starts with one empty 0..0 range so that Ranges[0] exists; the refresh flag
            // makes the first paint replace it with the real bounds.
            m_tape.Ranges						= new System.Collections.Generic.List<FilledRange>();
            m_tape.Ranges.Add(new FilledRange(m_canvas.GetBrushColor(),
											  0,
											  0,
											  eRangeFlag.None));
            m_bRefreshRanges					= true;
            
            m_markers.lineShow					= false;
            m_markers.textPeriod				= 0;
            m_markers.tickDistance				= 5;

            m_pointer.Shape						= GaugePointerShape.Deltoid;
            m_pointer.outline					= Color.FromArgb(79, 255, 255, 255);
            m_pointer.fill						= Color.FromArgb(153, 153, 153);

            // The base background and border colors are hidden; the tape colors are exposed
            // instead through TapeBackground and TapeBorder, which reuse the canvas brush and pen.
            visibleProperties.Remove("BackgroundColor");
            visibleProperties.Remove("BorderColor");
            VisibleProperties.AddRange(new string[]{"FontSize", "TapeBackground", "TapeBorder", "PointerOutline", "PointerFill", "TickColor", "MinValue", "MaxValue", "TapeWidth", "MarkerWidth", "CenterMarker"});

            MinimumSize = new System.Drawing.Size(20, 40);
        }

		protected override void OnPaint(Graphics g)
		{
			m_canvas.SetSurface(g);

            // save pen/brush states so we can play around with
            Color BrushColor				= m_canvas.GetBrushColor();
            Color PenColor					= m_canvas.GetPenColor();

			// initialize the bounding rectangles for title and diagram
			CRect rcTitle					= new CRect(Bounds.Left,
														Bounds.Bottom - (int) m_canvas.GetFont().Size,
														Bounds.Right,
														Bounds.Bottom);
			// The title strip is one font-size tall at the bottom of the bounds, and the diagram
			// takes everything above it.
			CRect rcDiagram					= new CRect(Bounds.Left,
														Bounds.Top,
														Bounds.Right,
														rcTitle.Top);

			// determine if we need to redraw the ranges
			float fMinV, fMaxV;
			// Example with CenterMarker on, range -16..16 and Mark 3: halfRange is 16, so the
			// window becomes -13..19. With centering off, or Mark at NODATA, the window is the
			// configured -16..16.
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
				// tape regenerate its drawing for the new bounds.
				m_tape.Ranges.Add(new FilledRange(m_canvas.GetBrushColor(), fMinV, fMaxV, eRangeFlag.None));
				m_tape.ForceRedraw();
                m_bRefreshRanges = false;
			}
			else
			{
				// Nothing changed, so the bounds built on an earlier paint are read back from the
				// single range.
				fMinV = m_tape.Ranges[0].min;
				fMaxV = m_tape.Ranges[0].max;
			}
			// Recorded after the branch so that the next paint rebuilds only when Mark moves
			// again.
			this.m_fMarkVal = mark;

			// draw needle tape
			sVBarTapePlacementInfo tapeInfo = m_tape.DrawVBar(m_canvas, rcDiagram);
			// Horizontal center of the tape in canvas coordinates; tapeInfo.x is relative to the
			// diagram's left edge.
			int x							= (int) rcDiagram.Left + tapeInfo.x;

			// draw markers
			float pixelsPerTick				= (tapeInfo.y1 - tapeInfo.y0) / (float)(fMaxV - fMinV);
			// pixelsPerTick is pixels per value unit; for example, a 96-pixel bar over -16..16
			// gives 3. The MinValue and MaxValue setters keep the configured span nonzero. Tick
			// length is half the tape width.
			m_markers.tickSize = (ushort) (m_tape.Width / 2);
			m_markers.DrawVertical(ref m_canvas,
								   rcDiagram.Top + tapeInfo.y0,
								   rcDiagram.Top + tapeInfo.y1,
								   x,
								   fMinV,
								   fMaxV,
								   pixelsPerTick);
			
            // draw tape marker
			if (mark != Globals.NODATA && mark >= fMinV && mark <= fMaxV)
			{
				// The line is drawn only when Mark lies inside the current window. Its Y maps Mark
				// onto the bar's y0..y1 pixel span, and it spans the tape width centered on x.
				int Y			= rcDiagram.Top + (int) Functions.TranslateRange(mark, fMaxV, fMinV, tapeInfo.y0, tapeInfo.y1);
				int X			= m_tape.Width / 2;
				
				m_canvas.SetPenWidth(m_iMarkWidth);
				m_canvas.SetPenColor(Globals.COLOR_GREEN);
				m_canvas.MoveTo(x - X, Y);
				m_canvas.LineTo(x + X, Y);
				// Pen width goes back to 1 so later strokes on the canvas are not drawn thick.
				m_canvas.SetPenWidth(1);
			}

			// draw the pointer that points to the needle's position in the tape
			// prepare the pointer if needed to match size of tape
			if (m_pointer.NeedsPrepare()) m_pointer.PrepareForVertical(m_tape.Width);
			// The pointer sits at the diagram's center X. Its Y starts at the bar's bottom y1 and
			// rises pixelsPerTick per unit above fMinV, so a mapped value of fMinV lands at y1 and
			// one of fMaxV at y1 - (y1 - y0) = y0.
			m_pointer.DrawMoved(ref m_canvas,
								new Point(rcDiagram.CenterPoint().X,
										  (int) (rcDiagram.Top + tapeInfo.y1 - (GaugeSym.MapValueToRange(fMinV, this.val, fMaxV) - fMinV) * pixelsPerTick)));

			// draw textual representation under gauge
			string strBody					= "0.0";
			// The caption is the fixed text in strBody, not derived from Value.
			m_canvas.ExtTextOut(true, rcTitle.ToRectangle(), strBody);

			// restore pen/brush
			m_canvas.SetBrushColor(BrushColor);
			// Restoring matters because TapeBackground and TapeBorder read the canvas brush and
			// pen; leaving the green marker pen in place would change the reported border color.
			m_canvas.SetPenColor(PenColor);
		} // END OnPaint

		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			// The pointer's shape was prepared against the tape, so it is refreshed after every
			// size change, just as TapeWidth does.
			m_pointer.Refresh();
		} // END OnResize


		[Category("Test")]
		public float Value
		{
			get { return this.val; }
			set
			{
				this.val								= value;
				// Only a repaint is needed; the pointer position is recomputed on each paint
				// without rebuilding the range.
				Invalidate();
			}
		} // END val

		[Category("Test"), TypeConverter(typeof(FloatNodataConverter))]
		public float Mark
		{
			get { return this.mark; }
			set
			{
				this.mark								= value;
				// On the repaint, mark differs from m_fMarkVal and the window is rebuilt, which is
				// what lets CenterMarker slide the range.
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
				// The brush color is baked into the FilledRange when it is created, so the range
				// must be rebuilt to show the new fill.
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
				// Also flags a rebuild so the tape is regenerated with the new pen.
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
				m_markers.color							= value;
				Invalidate();
			}
		} // END TickColor
        
        
        [DisplayName("Minimum Value"), Category("Tape")]
		public int MinValue
		{
			get { return this.m_iMinVal; }
			set
			{
				// A value not below MaxValue is ignored, which keeps MinValue < MaxValue and the
				// span nonzero. To move the range above the current maximum, raise MaxValue first:
				// going from -16..16 to 20..30 needs MaxValue 30, then MinValue 20.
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
				m_iMaxVal								= value;
				m_bRefreshRanges						= true;
				Invalidate();
			}
		} // END MaxValue

		[DisplayName("Width"), Category("Tape")]
		public int TapeWidth
		{
			get { return this.m_tape.Width; }
			set
			{
				// Clamped to 5..50 before the ushort cast, so negative input cannot wrap; the
				// pointer is refreshed because it is prepared against the tape width.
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
				// Clamped to 1..10 pixels and used as the pen width of the green mark line.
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
            m_iMarkWidth								= Tools.ReadIntAttrDef		(reader, "mwidth", m_iMarkWidth);
            m_bCenterMarker								= Tools.ReadBoolAttrDef		(reader, "mcentr",m_bCenterMarker);
            // The loaded range and centering take effect on the next paint through the rebuild
            // flag.
            m_bRefreshRanges							= true;
            ReadFontXml(reader);
        } // END ReadXml

		public override void WriteXml(XmlWriter writer)
		{
			// Attribute names written here must match those read in ReadXml for a round trip to
			// restore the same settings.
			writer.WriteStartElement("trimpitchsym");
			WriteBaseAttr(writer);
			WriteColorAttr(writer);
			writer.WriteAttributeString("poutline", Tools.ConvertToHex(m_pointer.outline));
			writer.WriteAttributeString("pfill", Tools.ConvertToHex(m_pointer.fill));
			writer.WriteAttributeString("mticks", Tools.ConvertToHex(m_markers.color));
			writer.WriteAttributeString("minval", m_iMinVal.ToString());
			writer.WriteAttributeString("maxval", m_iMaxVal.ToString());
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
			return "Trim Pitch";
		} // END ToString
    } // END TrimPitchSym
} // END GalveDex.Symbols
