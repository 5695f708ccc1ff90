/*
 * Draws an altitude-versus-time history graph from the fixes held in HistBuf. The graph has a
 * terrain profile, the flown altitude coloured by turn direction, altitude and time grids, a
 * pattern of slope lines and a marker for the current altitude. CalculateInt renders everything
 * except the cursor into a cached bitmap, m_image. OnPaint rebuilds that bitmap only when it is
 * missing, sized wrongly or no scale has been computed, then copies it to the screen and adds a
 * cursor when not in realtime mode. Property setters and ReadXml change the settings, and the
 * setters clear m_image so the next paint redraws. WriteXml saves the settings under the same
 * attribute names that ReadXml reads.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Design;
using System.Xml;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using GalveDex.Core;
using GalveDex.Core.Converters;
using GalveDex.Core.Enums;
using GalveDex.GUI.Drawing;
using GalveDex.GUI.Editors.ColorEditor;
using GalveDex.Symbols.Base;
using GalveDex.XML.Structure.Base;

namespace GalveDex.Symbols
{
    [Serializable]
    [SuppressMessage("Microsoft.Design", "CA1035:ICollectionImplementationsHaveStronglyTypedMembers", Justification = "<Pending>")]
    internal class HistSym : NavSym
    {
        /// <summary>
        /// Formats the time-of-day part of a day-fraction timestamp as "HH:MM:SS" when bSec is set,
        /// or "HH:MM" otherwise. A NODATA input gives dashes of the same width, so labels keep
        /// their layout.
        /// </summary>
        public String TimeToStr(double dt, Boolean bSec)
        {
            string s;

            if (dt == Globals.NODATA)
                if (bSec)
                    s = "--:--:--";
                else
                    s = "--:--";
            else
            {
                int iHour, iMin, iSec, iMSec;

                // DecodeTime discards whole days, so only the time within the day is shown.
                DecodeTime(dt, out iHour, out iMin, out iSec, out iMSec);
                if (bSec)
                    s = iHour.ToString("00") + ":" + iMin.ToString("00") + ":" + iSec.ToString("00");
                else
                    s = iHour.ToString("00") + ":" + iMin.ToString("00");
            }
            return s;
        }
        /// <summary>
        /// Splits the fractional day of Time into clock fields, rounded to the nearest millisecond.
        /// Example: Time 1.5 leaves 0.5, which is 43,200,000 ms, or 720 minutes and 0 ms, giving
        /// 12:00:00.000.
        /// </summary>
        void DecodeTime(double Time, out int Hour, out int Min, out int Sec, out int MSec)
        {
            // Drops the integer day count so only the fraction of the day is converted.
            Time -= (long)Time;
            int dayMinutes, dayMSecLeft;
            // Adding 0.5 before truncation rounds to the nearest millisecond, so values just under
            // a whole second are not shown as the second before.
            long msecSinceMidnight = (long)((Time * DAY2MSEC) + 0.5);
            dayMinutes = (int)(msecSinceMidnight / (60 * 1000));
            dayMSecLeft = (int)(msecSinceMidnight % (60 * 1000));
            Hour = (int)(dayMinutes / 60);
            Min = (int)(dayMinutes % 60);
            Sec = (int)(dayMSecLeft / 1000);
            MSec = (int)(dayMSecLeft % 1000);
        }

        [Category("Color")]
        [Editor(typeof(CustomColorEditor), typeof(UITypeEditor))]
        [DisplayName("Gradient Start")]
        public Color GradientStartColor
        {
            get
            {
                return m_clrGradientStartColor;
            }

            set
            {
                // The cached bitmap is cleared only when SetProperty reports a change, which
                // forces CalculateInt on the next paint.
                if (SetProperty("GradientStartColor", ref m_clrGradientStartColor, value))
                    m_image = null;
            }
        }

        [Category("Color")]
        [DisplayName("Gradient End")]
        [Editor(typeof(CustomColorEditor), typeof(UITypeEditor))]
        public Color GradientEndColor
        {
            get
            {
                return m_clrGradientEndColor;
            }

            set
            {
                if (SetProperty("GradientEndColor", ref m_clrGradientEndColor, value))
                    m_image = null;
            }
        }

        [Editor(typeof(CustomColorEditor), typeof(UITypeEditor))]
        [DisplayName("Terrain Fill")]
        [Category("Color")]
        public Color TerrainFill
        {
            get
            {
                return m_fillTerrain.m_brush;
            }

            set
            {
                if (SetProperty("TerrainFill", ref m_fillTerrain.m_brush, value))
                    m_image = null;
            }
        }

        [Category("Color")]
        [Editor(typeof(CustomColorEditor), typeof(UITypeEditor))]
        [DisplayName("Terrain Border")]
        public Color TerrainBorder
        {
            get
            {
                return m_fillTerrain.m_pen;
            }

            set
            {
                if (SetProperty("TerrainBorder", ref m_fillTerrain.m_pen, value))
                    m_image = null;
            }
        }

        [DisplayName("Grid")]
        [Editor(typeof(CustomColorEditor), typeof(UITypeEditor))]
        [Category("Color")]
        public Color GridColor
        {
            get
            {
                return m_clrGridColor;
            }

            set
            {
                if (SetProperty("GridColor", ref m_clrGridColor, value))
                    m_image = null;
            }
        }

        [SRDisplayName("DisplayName_BackgroundColor")]
        [Editor(typeof(CustomColorEditor), typeof(UITypeEditor))]
        [SRCategory("Category_Color")]
        [SRDescription("Description_BackgroundColor")]
        public new Color BackgroundColor2
        {
            get
            {
                return BackgroundColor;
            }

            set
            {
                BackgroundColor = value;
                m_image = null;
            }
        }

        [SRDisplayName("DisplayName_FontSize")]
        [TypeConverter(typeof(FontSizeConverter))]
        [SRCategory("Category_Font")]
        public new int FontSize2
        {
            get
            {
                return FontSize;
            }

            set
            {
                FontSize = value;
                m_image = null;
            }
        }

        [SRDescription("Description_TextColor")]
        [SRDisplayName("DisplayName_TextColor")]
        [SRCategory("Category_Color")]
        [Browsable(true)]
        [Editor(typeof(CustomColorEditor), typeof(UITypeEditor))]
        public new Color TextColor2
        {
            get
            {
                return TextColor;
            }

            set
            {
                TextColor = value;
                m_image = null;
            }
        }

        [Category("Graph")]
        [Editor(typeof(CustomColorEditor), typeof(UITypeEditor))]
        [DisplayName("Forward Color")]
        public Color ForwardColor
        {
            get
            {
                return m_clrFwd;
            }

            set
            {
                // Assigns directly and clears the cache every time, even when the colour is
                // unchanged, then asks for a repaint.
                m_clrFwd = value;
                m_image = null;
                Invalidate();
            }
        }

        [Editor(typeof(CustomColorEditor), typeof(UITypeEditor))]
        [DisplayName("Left Turn Color")]
        [Category("Graph")]
        public Color LeftTurnColor
        {
            get
            {
                return m_clrLeft;
            }

            set
            {
                m_clrLeft = value;
                m_image = null;
                Invalidate();
            }
        }

        [Category("Graph")]
        [DisplayName("Right Turn Color")]
        [Editor(typeof(CustomColorEditor), typeof(UITypeEditor))]
        public Color RightTurnColor
        {
            get
            {
                return m_clrRight;
            }

            set
            {
                m_clrRight = value;
                m_image = null;
                Invalidate();
            }
        }

        [Category("Graph")]
        [DisplayName("Shown Minutes")]
        public int MinutesShown
        {
            get
            {
                return m_iShownMinutes;
            }

            set
            {
                // Clamped to 0..300. For example, 500 becomes 300 and -5 becomes 0.
                m_iShownMinutes = Math.Max(0, Math.Min(value, 300));
                m_image = null;
                Invalidate();
            }
        }

        [DisplayName("Slope")]
        [Category("Color")]
        [Editor(typeof(CustomColorEditor), typeof(UITypeEditor))]
        public Color SlopeColor
        {
            get
            {
                // The slope colour is held by the canvas pen rather than a field. CalculateInt
                // saves it at the start and reuses it for the slope pattern and the dashed
                // reference line.
                return m_canvas.GetPenColor();
            }

            set
            {
                m_canvas.SetPenColor(value);
                m_image = null;
                Invalidate();
            }
        }

        [Category("Graph")]
        [DisplayName("Line Thickness")]
        public int LineThickness
        {
            get
            {
                return (int)m_canvas.GetPenWidth();
            }

            set
            {
                // Clamped to 1..10 pixels. The getter truncates the canvas float width back to an
                // int.
                m_canvas.SetPenWidth(Math.Max(1, Math.Min(value, 10)));
                m_image = null;
                Invalidate();
            }
        }

        [Category("Layout")]
        [TypeConverter(typeof(LeftRightConverter))]
        [DisplayName("Altitude Side")]
        public Boolean AltLeft
        {
            get
            {
                return m_bAltLeft;
            }

            set
            {
                m_bAltLeft = value;
                m_image = null;
                Invalidate();
            }
        }

        /// <summary>
        /// Source of all plotted fixes. CalculateInt reads its count, its min and max fixes and
        /// individual fixes by index.
        /// </summary>
        MiniHistBuf HistBuf = new MiniHistBuf();

        /// <summary>
        /// Day-based conversion factors, because the fix timestamps are fractions of a day. For
        /// example, 30 minutes is 30 * MIN2DAY, about 0.0208 days.
        /// </summary>
        const int DAY2MIN = 24 * 60;
        const int DAY2MSEC = 24 * 60 * 60 * 1000;
        const double MIN2DAY = 1.0 / (24 * 60);

        /// <summary>
        /// Starts as a 200x80 symbol. m_xpp is set to NODATA so the first paint always calls
        /// CalculateInt.
        /// </summary>
        public HistSym(PageBase parentPage) :
            base(parentPage, false, 0, 0, 200, 80)
        {
            m_xpp = Globals.NODATA;
            m_bRealtime = true;
            m_clrGradientStartColor = Color.FromArgb(65, 136, 210);
            m_clrGradientEndColor = Color.FromArgb(182, 199, 213);
            m_clrGridColor = Color.FromArgb(68, Globals.COLOR_BLACK);

            m_fillTerrain = new SeeFill();
            m_fillTerrain.m_penWidth = 1;
            m_fillTerrain.m_pen = Globals.COLOR_BROWN;
            m_fillTerrain.m_brush = Color.FromArgb(189, 152, 139);

            // Zero means that no time window is applied and the whole buffer is shown.
            m_iShownMinutes = 0; /* = max */

            m_clrFwd = Globals.COLOR_GREEN;
            m_clrLeft = Globals.COLOR_ORANGE;
            m_clrRight = Globals.COLOR_YELLOW;

            m_bAltLeft = false;

            // These pen settings become the slope colour and line thickness that the properties
            // expose.
            m_canvas.SetPenWidth(2.0f);
            m_canvas.SetPenColor(Color.FromArgb(0x33, Globals.COLOR_DARKGRAY));
            m_canvas.SetBrushColor(Color.FromArgb(0x22, 0x22, 0x22));

            m_canvas.SetFont(new Font(LXFontLoader.pfc.Families[0], Device.GUI_TEXT_MINSIZE - 2, GraphicsUnit.Pixel));
            m_canvas.SetTextFlags(FontFlags.FF_SMOOTH);

            // Replaces the editable property names with exactly this set, including the "2"
            // wrappers instead of the base properties they hide.
            visibleProperties.Clear();
            String[] allowed = new String[]{
				"Size", "Location", 
				"BackgroundColor2", "FontSize2", "TextColor2",
				"GradientStartColor", "GradientEndColor",
				"TerrainFill", "TerrainBorder",
				"GridColor",
				"ForwardColor", "LeftTurnColor", "RightTurnColor", "MinutesShown",
				"SlopeColor", "LineThickness",
				"AltLeft"
			};
            visibleProperties.AddRange(allowed);

            MinimumSize = new Size(100, 50);
        }

        /// <summary>
        /// Each attribute defaults to the current value, so a missing attribute keeps the
        /// constructor default. The attribute names match those written by WriteXml.
        /// </summary>
        public override void ReadXml(XmlReader reader)
        {
            reader.MoveToContent();
            ReadBaseAttr(reader);
            ReadColorAttr(reader);
            m_clrGradientStartColor = Tools.ReadColorAttrDef(reader, "clrsky0", m_clrGradientStartColor);
            m_clrGradientEndColor = Tools.ReadColorAttrDef(reader, "clrsky1", m_clrGradientEndColor);
            m_clrGridColor = Tools.ReadColorAttrDef(reader, "clrgrid", m_clrGridColor);
            m_fillTerrain.m_brush = Tools.ReadColorAttrDef(reader, "trnfill", m_fillTerrain.m_brush);
            m_fillTerrain.m_pen = Tools.ReadColorAttrDef(reader, "trnborder", m_fillTerrain.m_pen);
            m_iShownMinutes = Tools.ReadIntAttrDef(reader, "minutes", m_iShownMinutes);
            m_clrLeft = Tools.ReadColorAttrDef(reader, "clrleft", m_clrLeft);
            m_clrFwd = Tools.ReadColorAttrDef(reader, "clrfwd", m_clrFwd);
            m_clrRight = Tools.ReadColorAttrDef(reader, "clrright", m_clrRight);
            m_canvas.SetPenWidth(Tools.ReadIntAttrDef(reader, "penw", (int)m_canvas.GetPenWidth()));
            m_bAltLeft = Tools.ReadBoolAttrDef(reader, "lalt", m_bAltLeft);
            ReadFontXml(reader);
            // The canvas font is rebuilt after ReadFontXml so the new text size takes effect in
            // the cached drawing.
            m_canvas.SetFont(new Font(LXFontLoader.pfc.Families[0], m_canvas.GetTextSize(), GraphicsUnit.Pixel));
        }
        /// <summary>
        /// Writes a "histsym" element with the base, colour and font attributes around the
        /// graph-specific ones. Pen width is stored truncated to an int, and AltLeft is stored as
        /// "1" or "0".
        /// </summary>
        public override void WriteXml(XmlWriter writer)
        {
            writer.WriteStartElement("histsym");
            WriteBaseAttr(writer);
            WriteColorAttr(writer);
            {
                writer.WriteAttributeString("clrsky0", Tools.ConvertToHex(m_clrGradientStartColor));
                writer.WriteAttributeString("clrsky1", Tools.ConvertToHex(m_clrGradientEndColor));
                writer.WriteAttributeString("clrgrid", Tools.ConvertToHex(m_clrGridColor));
                writer.WriteAttributeString("trnfill", Tools.ConvertToHex(m_fillTerrain.m_brush));
                writer.WriteAttributeString("trnborder", Tools.ConvertToHex(m_fillTerrain.m_pen));
                writer.WriteAttributeString("minutes", m_iShownMinutes.ToString());
                writer.WriteAttributeString("clrleft", Tools.ConvertToHex(m_clrLeft));
                writer.WriteAttributeString("clrfwd", Tools.ConvertToHex(m_clrFwd));
                writer.WriteAttributeString("clrright", Tools.ConvertToHex(m_clrRight));
                writer.WriteAttributeString("penw", ((int)m_canvas.GetPenWidth()).ToString());
                writer.WriteAttributeString("lalt", m_bAltLeft ? "1" : "0");
            }
            WriteFontXml(writer);
            writer.WriteEndElement();
        }
        protected override void OnPaint(Graphics g)
        {
            // Rebuilds when no scale has been computed yet, when a setter has cleared the cache,
            // or when the symbol has been resized.
            if (m_xpp == Globals.NODATA || m_image == null || m_image.Width != Bounds.Width || m_image.Height != Bounds.Height)
            {
                CalculateInt();
            }

            // CalculateInt leaves m_image null when the buffer has too little data, so nothing is
            // drawn then.
            if (m_image == null)
                return;
            g.DrawImageUnscaled(m_image, Bounds.Location);

            CCanvas c = new CCanvas(this);
            c.SetSurface(g);

            // Outside realtime mode, a cursor marks the fix two fifths of the way through the
            // buffer. It is placed with the same days-per-pixel scale as the cached graph, and it
            // is shifted right by the label width when the labels sit on the left.
            if (!m_bRealtime)
            {
                HistFix crs = HistBuf.GetAt(HistBuf.GetCount() * 2 / 5);
                Color clr = c.GetPenColor();
                int top = (m_bAltLeft ? Bounds.Left + sideOffset() : Bounds.Left);
                int xx = top + (int)((crs.m_dtUTC - HistBuf.m_minFix.m_dtUTC) / m_xpp + 0.5);
                c.SetPenColor(Globals.COLOR_RED);
                c.MoveTo(xx, Bounds.Top);
                c.LineTo(xx, Bounds.Bottom);
                // A translucent red line one pixel to the right widens the cursor. The original
                // pen colour is restored afterwards.
                c.SetPenColor(Color.FromArgb(105, 255, 0, 0));
                c.MoveTo(xx + 1, Bounds.Top);
                c.LineTo(xx + 1, Bounds.Bottom);
                c.SetPenColor(clr);
            }
        }

        /// <summary>
        /// Returns the width of the altitude label strip: five digit widths plus 2 pixels. The
        /// width of "99" minus the width of "9" measures one digit. For example, a 7-pixel digit
        /// gives 37.
        /// </summary>
        private int sideOffset()
        {
            Size sz1 = m_canvas.GetTextExtent("9");
            Size sz2 = m_canvas.GetTextExtent("99");
            return ((sz2.Width - sz1.Width) * 5) + 2;
        }

        /// <summary>
        /// Renders the graph into m_image in layers: background, slope pattern, terrain polygon,
        /// altitude grid, time grid, dashed slope line, altitude line and then the aircraft marker.
        /// It sets m_xpp (days per pixel) and the linear altitude-to-pixel mapping y = alt*fA + fB,
        /// which every later layer uses.
        /// </summary>
        void CalculateInt()
        {
            double fA, fB, b, a;
            int j, i, z, iMax;
            HistFix c;
            double dtMin, dtMax;
            CRect r = new CRect();
            CRect rGraph = new CRect();
            CRect rAlt = new CRect();

            dtMin = HistBuf.m_minFix.m_dtUTC;
            dtMax = HistBuf.m_maxFix.m_dtUTC;
            iMax = HistBuf.GetCount();

            // Needs at least two fixes, a positive maximum altitude and valid time bounds.
            // Otherwise no bitmap is created.
            if (iMax < 2 || HistBuf.m_maxFix.m_dAirAlt < 1 || dtMin == Globals.NODATA || dtMax == Globals.NODATA)
                return;
            int xGraphWidth = Bounds.Width;
            int yGraphHeight = Bounds.Height;
            r.SetRect(0, 0, xGraphWidth, yGraphHeight);
            rAlt.SetRect(0, 0, xGraphWidth, yGraphHeight);

            // The bitmap and its canvas surface are reallocated only when the size changes.
            // Otherwise they are reused and drawn over.
            if (m_image == null || m_image.Width != xGraphWidth || m_image.Height != yGraphHeight)
            {
                m_image = new Bitmap(Bounds.Width, Bounds.Height);
                m_canvas.SetSurface(Graphics.FromImage(m_image));
            }
            // Divides the width into the plot area r and the label strip rAlt on the chosen side.
            if (m_bAltLeft)
            {
                r.Left += sideOffset();
                rAlt.Right = r.Left;
            }
            else
            {
                r.Right -= sideOffset();
                rAlt.Left = r.Right;
            }
            // Leaves 3 pixels above and below, so extreme values are not drawn on the edge.
            rGraph.SetRect(r.Left, r.Top + 3, r.Right, r.Bottom - 3); /* margins */

            // Canvas state is saved here and restored at the end, because the layers change
            // colours, widths and clipping.
            Color oldTextColor = m_canvas.GetTextColor();
            Color oldPenColor = m_canvas.GetPenColor();
            Color oldBrushColor = m_canvas.GetBrushColor();
            float oldPenWidth = m_canvas.GetPenWidth();
            Rectangle clipRect = m_canvas.GetSDLClipRectangle();
            Size textSize = m_canvas.GetTextExtent("99:99");

            /* draw background */
            if (m_clrGradientStartColor == m_clrGradientEndColor)
                m_canvas.FillSolidRect(r.ToRectangle(), m_clrGradientStartColor);
            else
                m_canvas.VerticalGradient(r, m_clrGradientStartColor, m_clrGradientEndColor);
            // The label strip is painted with the opaque version of the canvas brush colour.
            m_canvas.FillSolidRect(rAlt.ToRectangle(), Color.FromArgb(0xff, (byte)oldBrushColor.R, (byte)oldBrushColor.G, (byte)oldBrushColor.B));

            /* graph */
            z = rGraph.Width;
            if (z < 2 || rGraph.Height < 2)
                return;
            // One point per pixel column plus three points that close the terrain polygon.
            Point[] poly = new Point[z + 3];
            /* fitting */

            sBaroPoints[] m_baroPoints = new sBaroPoints[z];

            i = 0;
            // Narrows the time window to the last m_iShownMinutes. The start index steps back one
            // fix before the first fix at or after dtNew, so the line enters from the left edge.
            // dtMin becomes dtNew even when the buffer is shorter than the window.
            if (m_iShownMinutes > 0)
            {
                double dtNew = dtMax - m_iShownMinutes * MIN2DAY;
                if (dtMin < dtNew)
                {
                    int jj;
                    for (jj = 0; jj < HistBuf.GetCount(); jj++)
                    {
                        if (HistBuf.GetAt(jj).m_dtUTC >= dtNew)
                            break;
                    }
                    if (0 < jj)
                        jj--;
                    i = jj;
                }
                dtMin = dtNew;
            }

            // Days per pixel. For example, a 1-hour span over 200 columns gives about 0.000208
            // days, or 18 seconds, per pixel.
            m_xpp = (float)(((double)(dtMax - dtMin) / z));

            c = HistBuf.GetAt(i++);
            a = c.TerrainElevation;

            poly[0].X = rGraph.Left + (int)((c.m_dtUTC - dtMin) / m_xpp + 0.5);
            // Y temporarily holds the terrain elevation. It is converted to pixels once the
            // vertical range is known.
            poly[0].Y = (int)a;
            m_baroPoints[0].alt = (long)Math.Max(c.m_dAirAlt, a);

            m_baroPoints[0].turn = Globals.COLOR_TRANSPARENT;
            double terrainMin = a;
            // The vertical range starts at the first terrain elevation and the highest flown
            // altitude, so both the terrain and the flight path fit.
            double terrainMax = HistBuf.m_maxFix.m_dAirAlt;
            b = c.m_dtUTC + m_xpp;

            j = 1;
            // A fix is taken only when it is more than one pixel's time past the last one taken,
            // so each column gets at most one sample. The loop stops after z samples or at the end
            // of the buffer.
            for (; j < z && i < iMax; ++i)
            {
                c = HistBuf.GetAt(i);
                if (c.m_dtUTC > b)
                {
                    a = c.TerrainElevation;
                    if (a < terrainMin)
                        terrainMin = a;
                    if (a > terrainMax)
                        terrainMax = a;
                    m_baroPoints[j].alt = (long)Math.Max(a, c.m_dAirAlt);
                    // Both turn flags, or neither flag, mean straight flight. A single flag
                    // selects the left or right colour.
                    switch (c.m_flag & (ePlaneTurn.PD_FLAG_LEFT | ePlaneTurn.PD_FLAG_RIGHT))
                    {
                        default:
                        case ePlaneTurn.PD_FLAG_LEFT | ePlaneTurn.PD_FLAG_RIGHT:
                            m_baroPoints[j].turn = m_clrFwd;
                            break;
                        case ePlaneTurn.PD_FLAG_LEFT:
                            m_baroPoints[j].turn = m_clrLeft;
                            break;
                        case ePlaneTurn.PD_FLAG_RIGHT:
                            m_baroPoints[j].turn = m_clrRight;
                            break;
                    }
                    poly[j].X = rGraph.Left + (int)((c.m_dtUTC - dtMin) / m_xpp + 0.5);
                    poly[j].Y = (int)a;

                    b = c.m_dtUTC + m_xpp;
                    ++j;
                }
            }

            // A range smaller than the graph height is widened to exactly the height around its
            // middle, so one unit is never more than one pixel. Example: terrain 100..140 with a
            // 74-pixel height gives avg 120, min 83 and max 157.
            if ((terrainMax - terrainMin) < rGraph.Height)
            {
                double avg = (terrainMax + terrainMin) * 0.5;
                terrainMin = avg - rGraph.Height / 2;
                terrainMax = terrainMin + rGraph.Height;
            }

            // fA is negative because screen Y grows downward. fB places terrainMin on
            // rGraph.Bottom; with fA = -1 and terrainMin 83, fB = 83 + rGraph.Bottom.
            fA = (double)-rGraph.Height / (double)(terrainMax - terrainMin);
            fB = fA * -terrainMin + rGraph.Bottom;

            for (i = 0; i < j; i++)
                poly[i].Y = (int)(poly[i].Y * fA + fB);
            // Unused columns repeat the last X at the bottom edge. Their transparent turn colour
            // keeps the altitude line from showing there.
            for (; j < z; j++)
            {
                poly[j].X = poly[j - 1].X;
                poly[j].Y = rGraph.Bottom;
                m_baroPoints[j].alt = m_baroPoints[j - 1].alt;
                m_baroPoints[j].turn = Globals.COLOR_TRANSPARENT;
            }

            m_canvas.SetSDLClipRectangle(r.ToRectangle());

            /* plane vert track vect */
            vec2 dirVert;
            // The direction is horizontal pixels per second of the window against the pixel height
            // of 0.2 altitude units. The result is the on-screen angle of a climb of 0.2 units per
            // second, normalised to unit length.
            dirVert.x = (float)((double)z / ((dtMax - dtMin) * DAY2MIN * 60));
            dirVert.y = (float)(fA * 0.2);
            dirVert.Normalize();
            /* cont */
            m_canvas.SetPenWidth(2.0f);
            m_canvas.SetPenColor(oldPenColor);
            /* cont */
            int maxDist = (int)Math.Ceiling(Math.Sqrt(r.Width * r.Width + r.Height * r.Height) * 0.5);
            vec2 vectNormal = new vec2(-dirVert.y * 10, dirVert.x * 10);
            vec2 VectA = new vec2(dirVert.x * maxDist, dirVert.y * maxDist);
            vec2 offset = new vec2((r.Left + r.Right) * 0.5f, (r.Top + r.Bottom) * 0.5f), qqq;
            vec2 vCum = new vec2(0, 0);
            // Draws lines parallel to the slope, 10 pixels apart along the normal, stepping from
            // the centre to one side. The second loop fills the other side.
            for (i = 0; i < maxDist; i += 10)
            {
                m_canvas.MoveTo((int)Math.Round(offset.x + VectA.x + vCum.x), (int)Math.Round(offset.y + VectA.y + vCum.y));
                m_canvas.LineTo((int)Math.Round(offset.x - VectA.x + vCum.x), (int)Math.Round(offset.y - VectA.y + vCum.y));
                vCum.x = vCum.x + vectNormal.x;
                vCum.y = vCum.y + vectNormal.y;
            }
            qqq = VectA;
            vCum.x = 0;
            vCum.y = 0;
            for (i = 1; i < maxDist; i += 10)
            {
                vCum.x = vCum.x - vectNormal.x;
                vCum.y = vCum.y - vectNormal.y;
                m_canvas.MoveTo((int)Math.Round(offset.x + qqq.x + vCum.x), (int)Math.Round(offset.y + qqq.y + vCum.y));
                m_canvas.LineTo((int)Math.Round(offset.x - qqq.x + vCum.x), (int)Math.Round(offset.y - qqq.y + vCum.y));
            }
            /* rest of track polygon */
            poly[j] = new Point(poly[j - 1].X, r.Bottom);
            poly[j + 1] = new Point(rGraph.Left, r.Bottom);
            poly[j + 2] = new Point(rGraph.Left, poly[0].Y);
            m_fillTerrain.Select(m_canvas);
            /* cont */
            m_canvas.SetPenWidth(1.0f);
            m_canvas.Polygon(poly);
            m_canvas.SetBrushColor(oldBrushColor);
            /* alt grid */
            m_canvas.SetSDLClipRectangle(clipRect);
            m_canvas.SetTextAlign((TextAlign)(((m_bAltLeft) ? 1 : 0) | 4));
            m_canvas.SetPenWidth(1.0f);
            m_canvas.SetPenColor(Color.FromArgb(0xff, m_clrGridColor.R, m_clrGridColor.G, m_clrGridColor.B));
            m_canvas.MoveTo(m_bAltLeft ? r.Left : r.Right, r.Top);
            m_canvas.LineTo(m_bAltLeft ? r.Left : r.Right, r.Bottom);
            double altRange = Units.AutoFitUnits(Math.Min(textSize.Height * 1.5, (double)((int)r.Bottom / 3)), -1 / fA, 1);
            // The pixel spacing of altitude grid lines. A non-positive spacing skips the grid,
            // which would otherwise loop forever.
            int spa = (int)(altRange * -fA);
            if (spa > 0)
            {
                // mixy is the altitude at the bottom edge. altA is stepped up from zero to the
                // first multiple of altRange at or above it, so grid lines fall on round values.
                double mixy = (r.Bottom - fB) / fA;
                double altA = 0;
                /* eq r.Bottom = fA*alt + fB */
                while (altA < mixy)
                    altA += altRange;
                m_canvas.SetPenColor(m_clrGridColor);
                // Walks upward from the lowest round altitude, drawing a line and a label, until
                // it passes the top edge.
                for (j = (int)(altA * fA + fB); j > r.Top; j -= spa)
                {
                    m_canvas.MoveTo(r.Left, j);
                    m_canvas.LineTo(r.Right, j);
                    if (m_bAltLeft)
                        m_canvas.ExtTextOut(false, new Rectangle(rAlt.Left, 0, rAlt.Width - 1, j + 2), String.Format("{0}☓", altA));
                    else
                        m_canvas.ExtTextOut(false, new Rectangle(rAlt.Left + 1, 0, rAlt.Width - 1, j + 2), String.Format("{0}☓", altA));
                    altA += altRange;
                }
            }

            /* time grid */
            long timeRange = (long)(textSize.Width * 1.5f * m_xpp * DAY2MIN);
            if (timeRange < 1) timeRange = 1;
            else if (timeRange <= 5) timeRange = 5;
            else if (timeRange <= 10) timeRange = 10;
            else if (timeRange <= 15) timeRange = 15;
            else if (timeRange <= 20) timeRange = 20;
            else if (timeRange <= 30) timeRange = 30;
            else if (timeRange <= 60) timeRange = 60;
            else if (timeRange < 120) timeRange = 120;
            double dtRange = timeRange * MIN2DAY;
            // The first multiple of timeRange minutes after dtMin. The loop below guards against
            // it still lying before dtMin.
            double dtA = (long)(dtMin * DAY2MIN / timeRange + 1) * MIN2DAY * timeRange;
            while (dtA < dtMin)
                dtA += dtRange;
            m_canvas.SetTextAlign((TextAlign)(((m_bAltLeft) ? 0 : 1) | 4));
            m_canvas.SetPenColor(m_clrGridColor);
            // b tracks the time at each pixel column. Once b passes dtA, that column gets a line
            // and a label, and dtA advances one step, so at most one line is drawn per column.
            for (b = dtMin, j = r.Left; j < r.Right; b += m_xpp, j++)
            {
                if (b < dtA)
                    continue;
                m_canvas.MoveTo(j, r.Top);
                m_canvas.LineTo(j, r.Bottom);
                if (m_bAltLeft)
                    m_canvas.ExtTextOut(true, new Rectangle(j, 0, r.Width, r.Bottom), TimeToStr(dtA, false));
                else
                    m_canvas.ExtTextOut(true, new Rectangle(0, 0, j - 2, r.Bottom), TimeToStr(dtA, false));
                dtA += dtRange;
            }
            m_canvas.SetSDLClipRectangle(r.ToRectangle());

            /* track cont/200% scale */
            vectNormal = dirVert;
            vectNormal.x = vectNormal.x * (r.Height + r.Width);
            vectNormal.y = vectNormal.y * (r.Height + r.Width);
            m_canvas.SetPenWidth(4.0f);
            m_canvas.SetPattern(ePenStyle.Dashed);
            m_canvas.SetPenColor(Color.FromArgb(0xff, oldPenColor));
            m_canvas.MoveTo(r.Left, r.Bottom);
            m_canvas.LineTo(r.Left + (int)vectNormal.x, r.Bottom + (int)vectNormal.y);
            m_canvas.ClearPattern();
            m_canvas.SetPenWidth(oldPenWidth);

            /* graph */
            if (m_bRealtime)
            {
                m_canvas.MoveTo((int)poly[0].X, (int)(m_baroPoints[0].alt * fA + fB));
                for (j = 1; j < z; j++)
                {
                    m_canvas.SetPenColor(m_baroPoints[j].turn);
                    m_canvas.LineTo(poly[j].X, (int)(m_baroPoints[j].alt * fA + fB));
                }
            }
            else
            {
                m_canvas.MoveTo((int)poly[0].X, (int)(m_baroPoints[0].alt * fA + fB));
                for (j = 1; j < z; j++)
                {
                    m_canvas.SetPenColor(Globals.COLOR_LIGHTBLUE);
                    m_canvas.LineTo(poly[j].X, (int)(m_baroPoints[j].alt * fA + fB));
                }
            }
            m_canvas.SetSDLClipRectangle(clipRect);

            /* airplane position */
            int liCurAlt, liPrevAlt;
            double dtPrev;
            int pa, dir, ad;

            if (m_bRealtime)
            {
                // The current altitude comes from the newest fix. The previous altitude comes from
                // the newest fix at least 20 seconds older (20 * MIN2DAY / 60 days), or from the
                // first fix if none is old enough.
                c = HistBuf.GetAt(HistBuf.GetCount() - 1);
                liCurAlt = (int)Math.Round(c.m_dAirAlt * fA + fB);

                dtPrev = dtMax - 20 * MIN2DAY / 60;
                i = iMax - 1;
                while (i-- != 0)
                {
                    c = HistBuf.GetAt(i);
                    if (dtPrev >= c.m_dtUTC)
                        break;
                }
                liPrevAlt = (int)Math.Round(c.m_dAirAlt * fA + fB);

                // The marker sits on the plot edge next to the altitude labels. dir points it into
                // the plot, and ad shifts the vertical bar one pixel when it is on the right.
                ad = m_bAltLeft ? 0 : 1;
                if (m_bAltLeft)
                {
                    pa = r.Left;
                    dir = 1;
                }
                else
                {
                    pa = r.Right;
                    dir = -1;
                }
                // A wide light-blue pass under a narrower blue pass outlines the tick at the
                // current altitude and the bar back to the previous altitude.
                m_canvas.SetPenColor(Globals.COLOR_LIGHTBLUE);
                m_canvas.SetPenWidth(4.0f);
                m_canvas.MoveTo(pa - 4 * dir, liCurAlt);
                m_canvas.LineTo(pa + 4 * dir, liCurAlt);
                m_canvas.MoveTo(pa + 3 * dir + ad, liCurAlt);
                m_canvas.LineTo(pa + 3 * dir + ad, liPrevAlt + ((liCurAlt < liPrevAlt) ? 1 : -1));
                m_canvas.SetPenColor(Globals.COLOR_BLUE);
                m_canvas.SetPenWidth(2.0f);
                m_canvas.MoveTo(pa - 3 * dir, liCurAlt);
                m_canvas.LineTo(pa + 3 * dir, liCurAlt);
                m_canvas.MoveTo(pa + 3 * dir + ad, liCurAlt);
                m_canvas.LineTo(pa + 3 * dir + ad, liPrevAlt);
            }

            /* restore */
            m_canvas.SetTextColor(oldTextColor);
            m_canvas.SetPenColor(oldPenColor);
            m_canvas.SetPenWidth(oldPenWidth);
        }

        /// <summary>
        /// The cached rendering built by CalculateInt. It is null until the first successful build
        /// and after any setter clears it.
        /// </summary>
        Image m_image;
        /// <summary>
        /// Days per pixel column. It is NODATA until CalculateInt first computes it, and OnPaint
        /// also uses it to place the cursor.
        /// </summary>
        float m_xpp;
        bool m_bRealtime, m_bAltLeft;
        Color m_clrGradientStartColor, m_clrGradientEndColor;
        SeeFill m_fillTerrain;
        Color m_clrGridColor, m_clrFwd, m_clrLeft, m_clrRight;
        int m_iShownMinutes;

        /// <summary>
        /// One sample per pixel column: the larger of the flown altitude and the terrain, and the
        /// colour of the segment ending there.
        /// </summary>
        struct sBaroPoints
        {
            public long alt;
            public Color turn;
        }

        /// <summary>
        /// Takes its style from the parent page's SingleStyle.
        /// </summary>
        protected internal override Style GetParentStyle()
        {
            return ParentPage.SingleStyle;
        }

        /// <summary>
        /// A fixed label for this symbol.
        /// </summary>
        public override string ToString()
        {
            return "History";
        }
    }
}
