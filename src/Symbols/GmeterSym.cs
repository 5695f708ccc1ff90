/*
 * Draws a round gauge inside the symbol's bounds: a shaded coloured arc built from the range
 * format, tick marks and labels along it, a rotated pointer and a centre reading. The arc is
 * rendered once into m_surTape and reused until a range or angle change, or any property change,
 * clears it. Pointer and tick colour changes only trigger a repaint, because those parts are
 * redrawn on every paint. ReadXml and WriteXml use the same attribute names, so saved settings
 * load back through the same properties.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Xml;
using System.Drawing;
using System.Drawing.Drawing2D;
using GalveDex.Symbols.Base;
using GalveDex.Core;
using GalveDex.Core.Converters;
using GalveDex.Core.Enums;
using GalveDex.GUI.Editors.RangeFormatEditor;
using GalveDex.GUI.Editors.ColorEditor;
using GalveDex.XML.Structure.Base;

namespace GalveDex.Symbols
{
	[Serializable]
	class GmeterSym : NavSym
	{
		/// <summary>
		/// Cached arc bitmap; null means the next OnPaint rebuilds it from m_ranges and the two
		/// angles.
		/// </summary>
		private Bitmap	m_surTape;
		private float	m_fShowAboveLoad;
		private bool	m_bHaveMM;
		private RangesFormat m_ranges;
		/// <summary>
		/// Arc start in degrees, kept in 0..359 by the StartAngle setter.
		/// </summary>
		private int		m_iStartAngle;
		/// <summary>
		/// Degrees the arc spans from the start angle; 320 by default.
		/// </summary>
		private int		m_iRangeAngle;
		private GaugePointer	m_pointer;
		private GaugeMarkers	m_markers;

		#region Properties
		[DisplayName("Show Above Value"), Category("Misc")]
		public float ShowAboveLoad
		{
			get
			{
				return m_fShowAboveLoad;
			}
			set
			{
				// Negative input is clamped, so -5 is stored as 0.
				m_fShowAboveLoad = Math.Max(0, value);
			}
		}
		[DisplayName("Ranges"), Category("Tape"), Editor(typeof(RangeFormatEditorNonEmpty), typeof(UITypeEditor)), TypeConverter(typeof(RangeFormatConverter))]
		public RangesFormat Ranges
		{
			set
			{
				m_ranges = value;
				ClearSurface();
			}
			get
			{
				return m_ranges;
			}
		}
		[DisplayName("Start Angle"), Category("Tape")]
		public int StartAngle
		{
			set
			{
				// The C# remainder keeps the sign, so -30 % 360 gives -30 and the next line lifts
				// it to 330; 400 becomes 40.
				m_iStartAngle = value % 360;
				if (m_iStartAngle < 0) m_iStartAngle += 360;
				ClearSurface();
			}
			get
			{
				return m_iStartAngle;
			}
		}
		[DisplayName("Angle Range"), Category("Tape")]
		public int RangeAngle
		{
			set
			{
				// Reduced modulo 360, so 400 is stored as 40.
				m_iRangeAngle = value % 360;
				ClearSurface();
			}
			get
			{
				return m_iRangeAngle;
			}
		}

		[DisplayName("Pointer Outline"), Category("Color"), Editor(typeof(CustomColorEditor), typeof(UITypeEditor))]
		public Color PointerOutline
		{
			set
			{
				m_pointer.outline = value;
				Invalidate();
			}
			get
			{
				return m_pointer.outline;
			}
		}
		[DisplayName("Pointer Fill"), Category("Color"), Editor(typeof(CustomColorEditor), typeof(UITypeEditor))]
		public Color PointerFill
		{
			set
			{
				m_pointer.fill = value;
				Invalidate();
			}
			get
			{
				return m_pointer.fill;
			}
		}
		[DisplayName("Ticks"), Category("Color"), Editor(typeof(CustomColorEditor), typeof(UITypeEditor))]
		public Color TickColor
		{
			set
			{
				m_markers.color = value;
				Invalidate();
			}
			get
			{
				return m_markers.color;
			}
		}
		#endregion Properties
		#region MiscProperties
		[DisplayName("Show Min. and Max."), TypeConverter(typeof(YesNoConverter)), Category("Misc")]
		public bool HaveMM
		{
			set
			{
				m_bHaveMM = value;
				Invalidate();
			}
			get
			{
				return m_bHaveMM;
			}
		}
		#endregion

		/// <summary>
		/// Drops the cached arc so that the next paint renders it again with the new ranges or
		/// angles.
		/// </summary>
		private void ClearSurface()
		{
			m_surTape = null;
			Invalidate();
		}

		public GmeterSym(PageBase parentPage) : base(parentPage, false, 0, 0, 200, 200)
		{
			// GetParentStyle returns null for this symbol, so the style choices are hidden and its
			// own settings are listed instead.
			visibleProperties.Remove("UseParentStyle");
			visibleProperties.Remove("CurrentStyle");
			visibleProperties.AddRange(new string[]{ "FontSize", "ShowAboveLoad", "PointerOutline", "PointerFill", "TickColor",
				"Ranges", "StartAngle", "RangeAngle" });

			m_surTape = null;
			m_fShowAboveLoad = 0;
			m_bHaveMM = true;
			m_ranges = new RangesFormat();
			// Default range format; AllowedUnits limits its unit to G.
			m_ranges.Format = "-6R-3Y-1 3Y6R10[G]";
			m_ranges.AllowedUnits = new string[] { "G" };
			m_iRangeAngle = 320;
			m_iStartAngle = 130;

			m_markers = new GaugeMarkers();
			m_markers.tickDistance = 1;
			m_markers.tickSize = 15;
			m_markers.color = Globals.COLOR_WHITE;
			m_markers.textPeriod = 2;

			m_pointer = new GaugePointer();
			m_pointer.Shape = GaugePointerShape.Obelisk;
			m_pointer.filled = true;
			m_pointer.fill = Globals.COLOR_BLACK;
			m_pointer.outline = Globals.COLOR_WHITE;
			// Half-transparent white pen; OnPaint hands this colour to TapeRenderer.DrawArc when
			// it builds the arc.
			m_canvas.SetPenColor(Color.FromArgb(128, Globals.COLOR_WHITE));

			MinimumSize = new Size(50, 50);
		}

		protected override void OnPaint(Graphics g)
		{
			CRect rc = new CRect(this.Bounds);
			// Brush, pen and font are saved here and put back at the end, so painting leaves the
			// shared canvas as it found it.
			Color oldBrush = m_canvas.GetBrushColor();
			Color oldPen = m_canvas.GetPenColor();
			Font oldFont = m_canvas.GetFont();

			m_canvas.SetSurface(g);
			m_canvas.SetTextAlign(TextAlign.TA_CENTER | TextAlign.TA_BASELINE);
			// Scale labels use two thirds of the symbol's font size in the first loaded font
			// family; the original font is restored before the centre reading.
			m_canvas.SetFont(new Font(LXFontLoader.pfc.Families[0], oldFont.Size * 2 / 3, GraphicsUnit.Pixel));

			int m = 10;					// Arc Width
			Point center = rc.CenterPoint();
			int radius = Math.Min(rc.Width, rc.Height) / 2 - 1;
			// A 200 by 200 symbol gives radius 99 and y1 94, the middle of the 10 pixel arc; y1 is
			// the radius passed for ticks and pointer.
			int y1 = radius - (m / 2);

			float minTape = m_ranges.MinTape;
			float maxTape = m_ranges.MaxTape;
			// Degrees per tape unit: a span of 8 units over 320 degrees gives 40 degrees per unit.
			float scaleFactor = (m_iRangeAngle) / (maxTape - minTape);

			// Rebuilt only after ClearSurface or OnPropertyChanged has emptied the cache.
			if (m_surTape == null)
			{
				List<FilledRange> labels = new List<FilledRange>();	// We are just using this to draw the arc, not for the labels
				// PrepareDrawTape fills the list with the coloured ranges that DrawArc paints
				// along the arc.
				RangesFormat.PrepareDrawTape(ref m_ranges, ref labels, oldBrush);
				TapeProperties tp = new TapeProperties();
				tp.width = 10;
				tp.shaded = true;
				tp.startCap = tp.endCap = false;
				m_surTape = TapeRenderer.DrawArc(labels, tp, radius, m_iStartAngle, m_iRangeAngle, m_canvas.GetPenColor());
			}
			// The bitmap covers the full circle, so its top-left corner is one radius up and left
			// of the centre.
			if (m_surTape != null)
				g.DrawImage(m_surTape, center.X - radius, center.Y - radius);

			// Ticks & Text:
			m_markers.textOffset = (short)((m + oldFont.Size) / -2);
			// Ticks run from the start angle to start plus range at radius y1, labelled from
			// minTape to maxTape.
			m_markers.DrawCircular(ref m_canvas, center, m_iStartAngle, m_iStartAngle + m_iRangeAngle, y1, minTape, maxTape, scaleFactor);

			// Pointer:
			if (m_pointer.NeedsPrepare())
				m_pointer.PrepareForRotation(y1);
			float angle;
			// The pointer shows the fixed value 2.1, passed through GaugeSym.MapValueToRange with
			// the tape limits.
			float currTape = GaugeSym.MapValueToRange(minTape, 2.1f, maxTape);
			// At minTape this is the start angle minus 180, so with the default 130 the pointer
			// turns by -50; each unit above minTape adds scaleFactor degrees.
			angle = ((currTape - minTape) * scaleFactor) + m_iStartAngle - 180;
			m_pointer.DrawRotated(ref m_canvas, center, angle);

			Point refnum = center;
			// When enabled, the fixed minimum -1.2 is printed one font height below the centre and
			// the maximum 8.5 one font height above it.
			if (m_bHaveMM)
			{
				m_canvas.ExtTextOut(refnum.X, refnum.Y + (int)oldFont.Size, true, Bounds, (-1.2f).ToString());
				m_canvas.ExtTextOut(refnum.X, refnum.Y - (int)oldFont.Size, true, Bounds, (8.5f).ToString());
			}
			// Back to the full-size font for the centre reading with its G unit.
			m_canvas.SetFont(oldFont);
			m_canvas.ExtTextOut(refnum.X, refnum.Y, true, Bounds, (2.1f).ToString() + " G");

			m_canvas.SetBrushColor(oldBrush);
			m_canvas.SetPenColor(oldPen);
		}

		protected override void OnPropertyChanged()
		{
			base.OnPropertyChanged();
			// Any property change also discards the cached arc and lets the pointer refresh its
			// geometry.
			m_surTape = null;
			// The null check covers a call made before the constructor body has assigned
			// m_pointer.
			if (m_pointer != null)
				m_pointer.Refresh();
		}

		#region Serialization
		public override void ReadXml(XmlReader reader)
		{
			// An empty element keeps all constructor defaults.
			if (reader.IsEmptyElement) return;
			reader.MoveToContent();

			ReadBaseAttr(reader);
			ReadColorAttr(reader);

			// Each Read...Def call falls back to the current value when the attribute is missing;
			// going through the setters applies their clamping and angle normalisation.
			ShowAboveLoad = Tools.ReadFloatAttrDef(reader, "showld", ShowAboveLoad);
			HaveMM = Tools.ReadBoolAttrDef(reader, "minmax", HaveMM);

			m_pointer.outline = Tools.ReadColorAttrDef(reader, "poutline", m_pointer.outline);
			m_pointer.fill = Tools.ReadColorAttrDef(reader, "pfill", m_pointer.fill);
			m_markers.color = Tools.ReadColorAttrDef(reader, "mticks", m_markers.color);

			// Format is set on the object directly rather than through the Ranges setter, but the
			// StartAngle and RangeAngle setters below call ClearSurface, so the arc is still
			// rebuilt.
			m_ranges.Format = Tools.ReadStringAttrDef(reader, "format", m_ranges.Format);
			StartAngle = Tools.ReadIntAttrDef(reader, "ang0", m_iStartAngle);
			RangeAngle = Tools.ReadIntAttrDef(reader, "angle", m_iRangeAngle);

			ReadFontXml(reader);
		}

		public override void WriteXml(XmlWriter writer)
		{
			// Element and attribute names must match the ones read in ReadXml.
			writer.WriteStartElement("gmetersym");

			WriteBaseAttr(writer);
			WriteColorAttr(writer);

			writer.WriteAttributeString("showld", ShowAboveLoad.ToString());
			writer.WriteAttributeString("minmax", Tools.BoolToString01(HaveMM));

			writer.WriteAttributeString("poutline", Tools.ConvertToHex(m_pointer.outline));
			writer.WriteAttributeString("pfill", Tools.ConvertToHex(m_pointer.fill));
			writer.WriteAttributeString("mticks", Tools.ConvertToHex(m_markers.color));

			writer.WriteAttributeString("format", m_ranges.Format);
			writer.WriteAttributeString("ang0", m_iStartAngle.ToString());
			writer.WriteAttributeString("angle", m_iRangeAngle.ToString());

			WriteFontXml(writer);

			writer.WriteEndElement();
		}
		#endregion Serialization

		/// <summary>
		/// No parent style, which matches the style properties removed from the property list in
		/// the constructor.
		/// </summary>
		protected internal override Style GetParentStyle()
		{
			return null;
		}

		public override string ToString()
		{
			return "Gmeter";
		}
	}
}
