/*
 * Paints a compass rose whose ticks, labels and pointers are placed at angles measured clockwise
 * from straight up, using x = cx + r·sin and y = cy − r·cos. In attached mode the rose is centred
 * on the North point of a PlaneSym taken from the parent page, and only the arc inside the symbol
 * bounds is drawn; in detached mode a full circle is centred in the bounds. AlignSymbol keeps that
 * link current and runs on construction, page init, move and resize. When m_bOnlyCompass is false,
 * bearing pointers, a heading pointer, a deviation bar and a to/from triangle are drawn over the
 * rose.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using UITypeEditor=System.Drawing.Design.UITypeEditor;
using System.Windows.Forms;
using System.Xml;
using GalveDex.Core;
using GalveDex.Core.Enums;
using GalveDex.Symbols.Base;
using GalveDex.GUI.Editors.ColorEditor;
using GalveDex.XML.Structure.Base;
using GalveDex.XML;

namespace GalveDex.Symbols
{
    [Serializable]
	public class RoseSym : NavSym
	{
        /// <summary>
        /// Angles in radians; every drawn angle has m_dMapDir subtracted, so m_dMapDir rotates the
        /// whole rose.
        /// </summary>
        private double m_dBrg1;
        private double m_dBrg2;
        private double m_dHdg;
        private double m_dLateralDev;
        private bool m_bToHdg;
        private double m_dMapDir; 
        /// <summary>
        /// Rose centre in attached mode; an X equal to Globals.NODATA means no plane has been
        /// aligned yet, and OnPaint then uses the bounds centre.
        /// </summary>
        private Point m_xyRef;
        private Point[] m_gliderPts;
        /// <summary>
        /// The glider polygon is drawn only when this count is above zero, so the −1 set by Init
        /// skips it.
        /// </summary>
        private int m_gliderPtCount;
        protected bool m_bDetachedMode;
        protected bool m_bOnlyCompass;

        /// <summary>
        /// Stored as the inherited BackgroundColor.
        /// </summary>
        [DisplayName("Outline")]
        [Editor(typeof(CustomColorEditor), typeof(UITypeEditor))]
        [Browsable(true)]
        [SRCategory("Category_Color")]
        public Color Outline
        {
            get { return BackgroundColor; }
            set { BackgroundColor = value; }
        }

        [Editor(typeof(CustomColorEditor), typeof(UITypeEditor))]
        [Browsable(true)]
        [DisplayName("Border")]
        [SRCategory("Category_Color")]
        public Color Border
        {
            get { return BorderColor; }
            set { BorderColor = value; }
        }

        /// <summary>
        /// Called from the constructor before AlignSymbol; it puts every angle into the no-data
        /// state and sets up the canvas for outlined, centred, baseline-aligned labels.
        /// </summary>
        private void Init()
        {
            m_dBrg1 = Globals.NODATA;
            m_dBrg2 = Globals.NODATA;
            m_dHdg = Globals.NODATA;
            m_dMapDir = 0;
            m_dLateralDev = Globals.NODATA;
            m_bToHdg = true;
            m_bDetachedMode = false;
            m_bOnlyCompass = true;
            m_xyRef = new Point(Globals.NODATA, Globals.NODATA);
            m_gliderPts = null;
            m_gliderPtCount = -1;

            m_canvas.SetTextFlags(FontFlags.FF_OUTLINE);
            m_canvas.SetTextColor(Globals.COLOR_WHITE);
            m_canvas.SetTextAlign(TextAlign.TA_CENTER | TextAlign.TA_BASELINE);
            m_canvas.SetFont(new Font(LXFontLoader.pfc.Families[0], Device.GUI_TEXT_BTNSIZE, GraphicsUnit.Pixel));
		}

		public RoseSym(PageBase parentPage) : base(parentPage, false, 0, 0, 100, 100)
        {
            MinimumSize = new Size(20, 20);
            // Replaces the inherited property list with exactly these six names.
            visibleProperties.Clear();
            visibleProperties.AddRange(new[] { "Location", "Size", "TextColor", "Border", "Outline", "FontSize" });
            Init();
            AlignSymbol();
        }

		protected internal override Style GetParentStyle()
		{
			return null;
        }

        public override string ToString()
        {
            return "Compass";
        }

        /// <summary>
        /// The element name is not checked, so HsiSym, which overrides only WriteXml, also reads
        /// its "hsisym" element here; attributes are read in the order WriteXml writes them.
        /// </summary>
        public override void ReadXml(XmlReader reader)
        {
            reader.MoveToContent();
            ReadBaseAttr(reader);
            ReadColorAttr(reader);
            ReadFontXml(reader);
        }

        public override void WriteXml(XmlWriter writer)
        {
            writer.WriteStartElement("rosesym");

            WriteBaseAttr(writer);
            WriteColorAttr(writer);
            WriteFontXml(writer);

            writer.WriteEndElement();
        }

        protected override void OnPaint(Graphics g)
        {
            Rectangle rectPage = Bounds;
            m_canvas.SetSurface(g);

            // Canvas state saved here is restored at the end of OnPaint, so other symbols keep
            // their settings.
            Color pbrush = m_canvas.GetBrushColor();
            Color ppen = m_canvas.GetPenColor();
            Color ptx = m_canvas.GetTextColor();
            FontFlags ptxsty = m_canvas.GetTextFlags();
            float ptxz = m_canvas.GetTextSize();
            Rectangle pclip = m_canvas.GetSDLClipRectangle();

            // Clipping to Bounds cuts off the parts of an attached rose that reach past the symbol
            // edges.
            m_canvas.SetSDLClipRectangle(Bounds);
            
            int cx;
            int cy;
            int rad;
            int majr;
            int minr;
            int outr;
            int inr;
            int labr;
            int cs;
            double dl;
            double cr0;
            double cr1;
            double cx1;
            double dx;
            Point[] pts = new Point[10];
            // Example: bounds Left 0, Right 100, Top 0, Bottom 60 give cx 50 and cy 30.
            if (m_bDetachedMode || m_xyRef.X == Globals.NODATA)
			{
                cx = (rectPage.Left + rectPage.Right) >> 1;
                cy = (rectPage.Top + rectPage.Bottom) >> 1;
			}				
			else
			{
                cx = m_xyRef.X;
                cy = m_xyRef.Y;
            }
            // Detached uses the smaller half-extent, so the circle fits: with the example above
            // rad is 30. Attached uses only the distance to the top edge, so the circle top
            // touches the top of the bounds.
            if (m_bDetachedMode)
			{
                rad = Math.Min(cx - rectPage.Left, cy - rectPage.Top);
			}				
			else
			{
                rad = cy - rectPage.Top;
            }
            // Example with rad 50: majr 48 (outer tick end), minr 38 (long tick inner end), outr
            // 44 (short tick inner end), cs 10.
            majr = rad - 2;
            minr = majr - 10;
            outr = majr - 4;
            cs = (int)(rad * 0.2f);
            // cr0..cr1 is the visible angle range; detached shows the full circle.
            if (m_bDetachedMode)
			{
				cr1 = Math.PI;
				cr0 = -Math.PI;
			}				
			else
			{
				dl = rectPage.Right - cx;

				// If the right edge cuts the circle, the limit is where r·sin equals that
				// distance: rad 50 and an edge 25 px away give asin(0.5), so ticks stop at 30°.
				// Otherwise the limit runs down toward the bottom, reduced where the bottom edge
				// cuts the circle.
				if (dl < rad)
				{
					cr1 = Math.Asin(dl / rad);
				}					
				else
				{
					dl = rectPage.Bottom - cy;

					cr1 = Math.PI;

					if (dl < rad)
						cr1 -= Math.Acos(dl / rad);
				}					

				// Mirrors the right-hand case with a negative angle for the left edge.
				dl = cx - rectPage.Left;

				if (dl < rad)
				{
					cr0 = -Math.Asin(dl/rad);
				}					
				else
				{
					dl = rectPage.Bottom - cy;
					cr0 = -Math.PI;

					if (dl < rad)
						cr0 += Math.Acos(dl / rad);
				}					
			}				
			// First pass: wide ticks in the saved brush colour. The second loop redraws the same
			// ticks thinly in the pen colour on top, so each tick appears outlined; swapping the
			// passes would hide the thin line.
			m_canvas.SetPenColor(pbrush);
			m_canvas.SetPenWidth(3);
			for (int brg = -180 ; brg < 180 ; brg += 5)
			{
				dx = brg * (Math.PI / 180) - m_dMapDir;
				dl = Tools.AngleDif(0, dx);
				if (dl >= cr0 && dl <= cr1)
				{
					dl = Math.Cos(dx);
					dx = Math.Sin(dx);
					// brg is always a multiple of 5, so odd values (5, 15, −175) give short ticks
					// from majr to outr, and even values (0, 10) give long ticks from majr to
					// minr.
					if ((brg & 0x01) != 0)
					{
						m_canvas.MoveTo((int)(cx + majr * dx), (int)(cy - majr * dl));
						m_canvas.LineTo((int)(cx + outr * dx), (int)(cy - outr * dl));				
					}						
					else
					{
						m_canvas.MoveTo((int)(cx + majr * dx), (int)(cy - majr * dl));
						m_canvas.LineTo((int)(cx + minr * dx), (int)(cy - minr * dl));
					}						
				}					
			}				

			m_canvas.SetPenColor(ppen);
			m_canvas.SetPenWidth(1);
			for (int brg = -180 ; brg < 180 ; brg += 5)
			{
				dx = brg * (Math.PI / 180) - m_dMapDir;
				dl = Tools.AngleDif(0, dx);
				if (dl >= cr0 && dl <= cr1)
				{
					dl = Math.Cos(dx);
					dx = Math.Sin(dx);
					if ((brg & 0x01) != 0)
					{
						m_canvas.MoveTo((int)(cx + majr * dx), (int)(cy - majr * dl));
						m_canvas.LineTo((int)(cx + outr * dx), (int)(cy - outr * dl));				
					}						
					else
					{
						m_canvas.MoveTo((int)(cx + majr * dx), (int)(cy - majr * dl));
						m_canvas.LineTo((int)(cx + minr * dx), (int)(cy - minr * dl));
					}						
				}					
			}				
            // The fixed triangle at the top has its tip 9 px below the circle top and an 8 px wide
            // base on the circle.
            if (!m_bOnlyCompass)
			{
				m_canvas.SetPenColor(Globals.COLOR_BLACK);
				m_canvas.SetBrushColor(Globals.COLOR_WHITE);

				pts[0].X = (int)cx;
				pts[0].Y = (int)(cy - (rad - 9));
				pts[1].X = (int)(cx - 4);
				pts[1].Y = (int)(cy - (rad - 0));
				pts[2].X = (int)(cx + 4);
				pts[2].Y = (int)(cy - (rad - 0));

				m_canvas.Polygon(Tools.SubArray(pts, 0, 3));

				// A 7-point bug-coloured shape spanning inr to majr and about 16 px across, at
				// angle 0 when attached and at −m_dHdg when detached; the +0.5 rounds positive
				// coordinates to the nearest pixel.
				dx = 0;
				m_canvas.SetPenColor(Globals.COLOR_WHITE);
				m_canvas.SetBrushColor(Globals.COLOR_BUG);
				inr = majr - 7;
				if (m_bDetachedMode)
					dx = dx - m_dHdg;
				dl = Math.Cos(dx);
				dx = Math.Sin(dx);
				pts[0].X = (int)(cx + (inr + 2)*dx - dl + 0.5);
				pts[0].Y = (int)(cy - (inr + 2)*dl - dx + 0.5);
				pts[1].X = (int)(cx + (majr - 0)*dx - dl*4 + 0.5);
				pts[1].Y = (int)(cy - (majr - 0)*dl - dx*4 + 0.5);
				pts[2].X = (int)(cx + (majr - 0)*dx - dl*8 + 0.5);
				pts[2].Y = (int)(cy - (majr - 0)*dl - dx*8 + 0.5);
				pts[3].X = (int)(cx + (inr - 0)*dx - dl*8 + 0.5);
				pts[3].Y = (int)(cy - (inr - 0)*dl - dx*8 + 0.5);
				pts[4].X = (int)(cx + (inr - 0)*dx + dl*8 + 0.5);
				pts[4].Y = (int)(cy - (inr - 0)*dl + dx*8 + 0.5);
				pts[5].X = (int)(cx + (majr - 0)*dx + dl*8 + 0.5);
				pts[5].Y = (int)(cy - (majr - 0)*dl + dx*8 + 0.5);
				pts[6].X = (int)(cx + (majr - 0)*dx + dl*4 + 0.5);
				pts[6].Y = (int)(cy - (majr - 0)*dl + dx*4 + 0.5);

				m_canvas.Polygon(Tools.SubArray(pts, 0 ,7));

                if (m_bDetachedMode)
                {
                    m_canvas.SetPenColor(Globals.COLOR_BLACK);
                    m_canvas.SetBrushColor(Globals.COLOR_WHITE);

                    if (m_gliderPtCount > 0)
                        m_canvas.Polygon(Tools.SubArray(m_gliderPts, 0, m_gliderPtCount));
                }
            }				
            string buf = "";
            // Labels sit inside the long ticks: with minr 38 and a 12 px font, labr is 29.
            labr = minr - (int)(m_canvas.GetTextSize() ) + 3;
			m_canvas.SetTextFlags(FontFlags.FF_OUTLINE);
            m_canvas.SetTextAlign(TextAlign.TA_CENTER | TextAlign.TA_BASELINE);
			// Twelve labels, every 30°; (brg + 360) % 360 maps −180..150 to 0..330, so −30 prints
			// "33" and the four cardinal angles print letters.
			for (int brg = -180 ; brg < 180 ; brg += 30)
			{
				dl = brg * (Math.PI / 180) - m_dMapDir;
				cx1 = Tools.AngleDif(0, dl);
				if (cx1 >= cr0 && cx1 <= cr1)
				{
					cx1 = Math.Cos(dl);
					dl = Math.Sin(dl);
					switch ((brg + 360)%360)
					{
						case 0: buf = "N"; break;
						case 90: buf = "E"; break;
						case 180: buf = "S"; break;
						case 270: buf = "W"; break;
						default: buf = ((brg + 360)%360/10).ToString(); break;
					}
					m_canvas.ExtTextOut((int)(cx + labr * dl), (int)(cy - labr * cx1), false, Bounds, buf);
				}
			}				
            // First bearing: an arrowhead between minr−24 and minr−12 with an 8 px half-width, a
            // shaft from minr in to rad/2, and a matching tail on the opposite side.
            if (!m_bOnlyCompass)
			{
				m_canvas.SetPenWidth(2);

				cr1 = m_dBrg1 - m_dMapDir;
				cr0 = Tools.AngleDif(cr1, 0);
				cr0 = Math.Cos(cr1);
				cr1 = Math.Sin(cr1);
				inr = rad >> 1;
				m_canvas.SetPenColor(Globals.COLOR_BUG);
				m_canvas.MoveTo((int)(cx + (minr - 24) * cr1 - cr0*8), (int)(cy - (minr - 24) * cr0 - cr1*8));
				m_canvas.LineTo((int)(cx + (minr - 12) * cr1), (int)(cy - (minr - 12) * cr0));
				m_canvas.LineTo((int)(cx + (minr - 24) * cr1 + cr0*8), (int)(cy - (minr - 24) * cr0 + cr1*8));
				m_canvas.MoveTo((int)(cx + minr * cr1), (int)(cy - minr * cr0));
				m_canvas.LineTo((int)(cx + inr * cr1), (int)(cy - inr * cr0));
				m_canvas.MoveTo((int)(cx - minr * cr1), (int)(cy + minr * cr0));
				m_canvas.LineTo((int)(cx - inr * cr1), (int)(cy + inr * cr0));

				cr1 = m_dBrg2 - m_dMapDir;
				cr0 = Tools.AngleDif(cr1, 0);
				cr0 = Math.Cos(cr1);
				cr1 = Math.Sin(cr1);
				inr = rad >> 1;
				m_canvas.SetPenColor(Globals.COLOR_BUG);
				m_canvas.MoveTo((int)(cx + (minr - 24) * cr1 - cr0*8), (int)(cy - (minr - 24) * cr0 - cr1*8));
				m_canvas.LineTo((int)(cx + (minr - 12) * cr1), (int)(cy - (minr - 12) * cr0));
				m_canvas.LineTo((int)(cx + (minr - 24) * cr1 + cr0*8), (int)(cy - (minr - 24) * cr0 + cr1*8));
				m_canvas.MoveTo((int)(cx + minr * cr1), (int)(cy - minr * cr0));
				m_canvas.LineTo((int)(cx + (minr - 12) * cr1), (int)(cy - (minr - 12) * cr0));
				m_canvas.MoveTo((int)(cx + (minr - 18) * cr1 - cr0*4), (int)(cy - (minr - 18) * cr0 - cr1*4));
				m_canvas.LineTo((int)(cx + inr * cr1 - cr0*4), (int)(cy - inr * cr0 - cr1*4));
				m_canvas.MoveTo((int)(cx + (minr - 18) * cr1 + cr0*4), (int)(cy - (minr - 18) * cr0 + cr1*4));
				m_canvas.LineTo((int)(cx + inr * cr1 + cr0*4), (int)(cy - inr * cr0 + cr1*4));

				m_canvas.MoveTo((int)(cx - (minr - 13) * cr1 - cr0*4), (int)(cy + (minr - 13) * cr0 - cr1*4));
				m_canvas.LineTo((int)(cx - inr * cr1 - cr0*4), (int)(cy + inr * cr0 - cr1*4));
				m_canvas.MoveTo((int)(cx - inr * cr1 + cr0*4), (int)(cy + inr * cr0 + cr1*4));
				m_canvas.LineTo((int)(cx - (minr - 13) * cr1 + cr0*4), (int)(cy + (minr - 13) * cr0 + cr1*4));
				m_canvas.LineTo((int)(cx - (minr - 13) * cr1 - cr0*4), (int)(cy + (minr - 13) * cr0 - cr1*4));
				m_canvas.MoveTo((int)(cx - minr * cr1), (int)(cy + minr * cr0));
				m_canvas.LineTo((int)(cx - (minr - 12) * cr1), (int)(cy + (minr - 12) * cr0));

				// cr0 and cr1 become cos and sin of the heading; offsets of (cr0, cr1) run across
				// the heading line, not along it.
				cr1 = m_dHdg - m_dMapDir;
				cr0 = Tools.AngleDif(cr1, 0);
				cr0 = Math.Cos(cr1);
				cr1 = Math.Sin(cr1);
				m_canvas.SetPenColor(Globals.COLOR_WHITE);
				m_canvas.SetBrushColor(Globals.COLOR_LIGHTGRAY);
				// Five dots at −2..2 times cs across the heading line; with cs 10 they sit at
				// −20..20 px.
				for (int pip = -2 ; pip <= 2 ; pip++)
				{
					m_canvas.Circle((int)(cx + cr0 * pip * cs), (int)(cy + cr1 * pip * cs), 4);
				}				
				m_canvas.SetPenColor(Globals.COLOR_WHITE);
				m_canvas.SetBrushColor(Globals.COLOR_LIGHTGRAY);
				for (int pip = -2 ; pip <= 2 ; pip++)
				{
					m_canvas.Circle((int)(cx + cr0 * pip * cs), (int)(cy + cr1 * pip * cs), 4);
				}				
				// Pink triangle with its tip on minr and an 8 px deep, 14 px wide base.
				m_canvas.SetPenColor(Globals.COLOR_PINK);
				m_canvas.SetBrushColor(Globals.COLOR_PINK);
				inr = minr - 8;
				pts[0].X = (int)(cx + minr * cr1);
				pts[0].Y = (int)(cy - minr * cr0);
				pts[1].X = (int)(cx + inr * cr1 - cr0*7);
				pts[1].Y = (int)(cy - inr * cr0 - cr1*7);
				pts[2].X = (int)(cx + inr * cr1 + cr0*7);
				pts[2].Y = (int)(cy - inr * cr0 + cr1*7);

				m_canvas.Polygon(Tools.SubArray(pts, 0, 3));

				m_canvas.SetPenWidth(3);
				// With rad 50, inr is 16; the front and rear course segments stop 8 px short of
				// the deviation bar.
				inr = (int)(0.33f * rad);
				m_canvas.MoveTo((int)(cx + minr * cr1), (int)(cy - minr * cr0));
				m_canvas.LineTo((int)(cx + (inr + 8) * cr1), (int)(cy - (inr + 8) * cr0));
				// The bar is shifted sideways by m_dLateralDev dots: cs 10 and a deviation of 1.5
				// give 15 px. cs is not used after this.
				cs = (int)(m_dLateralDev * cs);
				m_canvas.MoveTo((int)(cx + inr * cr1 + cr0*cs), (int)(cy - inr * cr0 + cr1*cs));
				m_canvas.LineTo((int)(cx - inr * cr1 + cr0*cs), (int)(cy + inr * cr0 + cr1*cs));
				m_canvas.MoveTo((int)(cx - minr * cr1), (int)(cy + minr * cr0));
				m_canvas.LineTo((int)(cx - (inr + 8) * cr1), (int)(cy + (inr + 8) * cr0));

				// The triangle sits on the heading side when m_bToHdg is true, otherwise on the
				// opposite side.
				if (m_bToHdg)
				{
					pts[0].X = (int)(cx + (inr + 14) * cr1);
					pts[0].Y = (int)(cy - (inr + 14) * cr0);
					pts[1].X = (int)(cx + (inr + 8) * cr1 - cr0*5);
					pts[1].Y = (int)(cy - (inr + 8) * cr0 - cr1*5);
					pts[2].X = (int)(cx + (inr + 8) * cr1 + cr0*5);
					pts[2].Y = (int)(cy - (inr + 8) * cr0 + cr1*5);
				}					
				else
				{
					pts[0].X = (int)(cx - (inr + 14) * cr1);
					pts[0].Y = (int)(cy + (inr + 14) * cr0);
					pts[1].X = (int)(cx - (inr + 8) * cr1 - cr0*5);
					pts[1].Y = (int)(cy + (inr + 8) * cr0 - cr1*5);
					pts[2].X = (int)(cx - (inr + 8) * cr1 + cr0*5);
					pts[2].Y = (int)(cy + (inr + 8) * cr0 + cr1*5);
				}					

				m_canvas.Polygon(Tools.SubArray(pts, 0, 3));
			}				
			m_canvas.SetBrushColor(pbrush);
			m_canvas.SetPenColor(ppen);
			m_canvas.SetTextColor(ptx);
			m_canvas.SetTextFlags(ptxsty);
			m_canvas.SetSDLClipRectangle(pclip);
        }

        /// <summary>
        /// Realigning before base.OnMove snaps X back to the plane, while the user's Y is kept.
        /// </summary>
        protected override void OnMove(EventArgs e)
        {
            AlignSymbol();
            base.OnMove(e);
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            AlignSymbol();
        }

        /// <summary>
        /// Uses the last symbol on the page; if it is not a PlaneSym, the as cast gives null and
        /// nothing changes.
        /// </summary>
        public virtual void AlignSymbol()
        {
            if (ParentPage != null && ParentPage.Symbols.Count > 0)
                AlignSymbol(ParentPage.Symbols[ParentPage.Symbols.Count - 1] as PlaneSym);
        }

        public override void OnPageInit()
        {
            AlignSymbol();
        }

        public void AlignSymbol(PlaneSym plane)
        {
            if (plane != null)
            {
                // Centres the symbol on North horizontally: North.X 200 and width 100 give Left
                // 150.
                Location = new Point(plane.North.X - Size.Width / 2, Location.Y);
                m_xyRef = plane.North;
            }
        }

        public bool OnlyCompass
        {
            get { return m_bOnlyCompass; }
        }

        public bool DetachecMode
        {
            get { return m_bDetachedMode; }
        }        
	}
}
