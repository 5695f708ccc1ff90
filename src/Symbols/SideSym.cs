/*
 * Draws a side-view preview panel into an offscreen bitmap: a randomly generated terrain profile,
 * an airspace polygon, a labelled grid, three track lines to an arrival point and a small glider
 * outline. The constructor creates the terrain heights once. CalculateInt repaints the whole
 * bitmap after construction, resizes, pen or property changes and XML loads, and OnPaint only
 * copies that bitmap to the screen. Colours, pens and options are kept in fields that the
 * properties, ReadXml and WriteXml share. WriteXml emits attributes first, then the arrival,
 * arrival0 and curtrk pens, the font and the fill element, and ReadXml depends on that order to
 * find the fill element last.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.ComponentModel;
using GalveDex.Core.Enums;
using GalveDex.GUI.Drawing;
using GalveDex.Core;

namespace GalveDex.Symbols
{
    [Serializable()]
    public class SideSym : GalveDex.Symbols.Base.NavSym
    {
        /// <summary>
        /// Number of terrain samples across the full width; the drawing code assumes sample indices
        /// 0..99 when it clamps lookups.
        /// </summary>
        const int N_ALTS = 100;
        /// <summary>
        /// Width in pixels of the glider drawing and the x where all track lines start.
        /// </summary>
        const int GLIDER_WIDTH = 25;
        /// <summary>
        /// Margin kept at the right edge; the arrival x is Width minus this minus 1.
        /// </summary>
        const int BACK_WIDTH = 25;
        /// <summary>
        /// Shared by every instance, so each new symbol gets its own random terrain profile.
        /// </summary>
        static private System.Random rand = new Random();

        /// <summary>
        /// Outline of the glider in unit coordinates, read as consecutive x,y pairs by ScalePoints
        /// and scaled by GLIDER_WIDTH. The 42 values give 21 points.
        /// </summary>
        double[] glider = new double[]{1.00, 0.18,
        1.00, 0.17,
        0.99, 0.16,
        0.98, 0.16,
        0.97, 0.15,
        0.94, 0.13,
        0.85, 0.10,
        0.77, 0.09,
        0.71, 0.08,
        0.15, 0.16, // this is the back part
        0.08, 0,
        0, 0,
        0,
        0.22, 0.74,
        0.24, 0.87,
        0.23, 0.93,
        0.22, 0.97,
        0.21, 0.98,
        0.20, 0.99,
        0.19, 1.00,
        0.19, 1.00,
        0.18};

        /// <summary>
        /// Cabin outline, 16 x,y pairs; the first and last pair are equal, so the polygon closes on
        /// itself.
        /// </summary>
        double[] cabin = new double[]{ 0.92, 0.13,
        0.92, 0.13,
        0.92, 0.14,
        0.89, 0.14,
        0.77, 0.14,
        0.72, 0.12,
        0.71, 0.12,
        0.70, 0.11,
        0.69, 0.10,
        0.69, 0.09,
        0.69, 0.09,
        0.71, 0.08,
        0.74, 0.08,
        0.81, 0.09,
        0.89, 0.11,
        0.92, 0.13 };

        /// <summary>
        /// Wing outline, 17 x,y pairs, scaled and offset exactly like the glider body so the parts
        /// line up.
        /// </summary>
        double[] wing = new double[]{ 0.68, 0.18,
        0.67, 0.17,
        0.66, 0.16,
        0.63, 0.16,
        0.61, 0.16,
        0.58, 0.16,
        0.56, 0.17,
        0.54, 0.17,
        0.54, 0.18,
        0.55, 0.19,
        0.56, 0.19,
        0.59, 0.19,
        0.61, 0.20,
        0.64, 0.19,
        0.66, 0.19,
        0.68, 0.18,
        0.68, 0.18};

        /// <summary>
        /// Cached rendering, recreated on every size change; OnPaint falls back to a black fill
        /// while it is null.
        /// </summary>
        Bitmap surface = null;

        /// <summary>
        /// Terrain heights in profile units; only the first N_ALTS entries are filled and read.
        /// </summary>
        int[] alts = new int[N_ALTS + 2];
        /// <summary>
        /// Stays false until the constructor has set up pens and heights, so CalculateInt skips any
        /// drawing requested earlier.
        /// </summary>
        bool initialized = false;

        [DisplayName("Background Gradient Start")]
        [Editor(typeof(GalveDex.GUI.Editors.ColorEditor.CustomColorEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [DefaultValue("65, 136, 210"), Browsable(true), Category("Color")]
        public Color GradientStartColor
        { 
            get{ return m_clrGradientStartColor;}
            // Rebuilding the colour from R, G and B drops any alpha, so the gradient ends are
            // always opaque.
            set { SetProperty("GradientStartColor", ref m_clrGradientStartColor, 
                Color.FromArgb(value.R, value.G, value.B));}
        }
        Color m_clrGradientStartColor = Color.FromArgb(65, 136, 210);

        [DisplayName("Background Gradient End")]
        [Editor(typeof(GalveDex.GUI.Editors.ColorEditor.CustomColorEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [DefaultValue("182, 199, 213"), Browsable(true), Category("Color")]
        public Color GradientEndColor
        { 
            get{ return m_clrGradientEndColor;}
            set {SetProperty("GradientEndColor", ref m_clrGradientEndColor,
                Color.FromArgb(value.R, value.G, value.B));}
        }
        Color m_clrGradientEndColor = Color.FromArgb(182, 199, 213);

        [DisplayName("Terrain Border")]
        [Editor(typeof(GalveDex.GUI.Editors.ColorEditor.CustomColorEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [DefaultValue("Brown"), Browsable(true), Category("Color")]
        public Color FillTerrainPen
        { 
            get{ return m_fillTerrain.m_pen;}
            set {SetProperty("FillTerrainPen", ref m_fillTerrain.m_pen, value);}
        }

        [DisplayName("Terrain Border Width")]
        [Browsable(true), DefaultValue("1"), Category("Color")]
        public uint FillTerrainPenW
        { 
            get{ return m_fillTerrain.m_penWidth;}
            // Clamps the border width to 1..5: 0 is stored as 1 and 9 as 5.
            set {SetProperty("FillTerrainPenW", ref m_fillTerrain.m_penWidth, Math.Min(Math.Max(1U, value), 5U));}
        }


        [DisplayName("Terrain Background")]
        [Editor(typeof(GalveDex.GUI.Editors.ColorEditor.CustomColorEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [DefaultValue("189, 152, 139"), Browsable(true), Category("Color")]
        public Color FillTerrainBrush 
        { 
            get{ return m_fillTerrain.m_brush;}
            set {SetProperty("FillTerrainBrush", ref m_fillTerrain.m_brush, value);}
        }
        SeeFill m_fillTerrain = new SeeFill(Color.Brown, Color.FromArgb(189, 152, 139));
        CSeePen m_pGrid = new CSeePen();


        [DisplayName("Grid Color")]
        [Editor(typeof(GalveDex.GUI.Editors.ColorEditor.CustomColorEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [DefaultValue("Black"), Browsable(true), Category("Color")]
        public Color GridColor
        {
            get { return m_pGrid.Color; }
            set
            {
                // A property of m_pGrid cannot be passed by ref, so the value is copied to a
                // local, updated through SetProperty and written back. OnPropertyChanged then
                // redraws the bitmap.
                Color itsValue = m_pGrid.Color;
                SetProperty("GridColor", ref itsValue, value);
                m_pGrid.Color = itsValue;
                OnPropertyChanged();
            }
        }

       [DisplayName("Grid Width")]
        [Browsable(true), Category("Color")]
        public int GridWidth
        {
            get { return m_pGrid.Width; }
            set
            {
                int itsValue = m_pGrid.Width;
                SetProperty("GridWidth", ref itsValue, value);
                m_pGrid.Width = itsValue;
                OnPropertyChanged();
            }
        }


        [DisplayName("Grid Pattern")]
        [Browsable(true), Category("Color")]
        public ePenStyle GridStyle
        {
            get { return m_pGrid.Style; }
            set
            {
                ePenStyle itsValue = m_pGrid.Style;
                SetProperty("GridStyle", ref itsValue, value);
                m_pGrid.Style = itsValue;
                OnPropertyChanged();
            }
        }



        [DisplayName("Show Airspace Labels")]
        [DefaultValue("True"), Browsable(true), Category("Misc"), TypeConverter(typeof(GalveDex.Core.Converters.YesNoConverter))]
        public bool ShowAirspaceLabels
        {
            get { return m_bShowAirspaceLabels; }
            set { SetProperty("ShowAirspaceLabels", ref m_bShowAirspaceLabels, value); }
        }
        bool m_bShowAirspaceLabels = true;


        [DisplayName("Arrival")]
        [Category("Lines"), Browsable(true)]
        public CSeePen Arrival
        {
            get { return m_pArrival; }
            set { SetProperty("Arrival", ref m_pArrival, value); }
        }
        CSeePen m_pArrival = new CSeePen();


        [DisplayName("Arrival 0")]
        [Browsable(true), Category("Lines")]
        public CSeePen Arrival0
        {
            get { return m_pArrival0; }
            set { SetProperty("Arrival0", ref m_pArrival0, value); }
        }
        CSeePen m_pArrival0 = new CSeePen();


        [DisplayName("Current Track")]
        [Browsable(true), Category("Lines")]
        public CSeePen CurTrk
        {
            get { return m_pCurTrk; }
            set { SetProperty("CurTrk", ref m_pCurTrk, value); }
        }
        CSeePen m_pCurTrk = new CSeePen();


        [DisplayName("Airspace Width")]
        [Browsable(true), Category("Lines")]
        public int AsWidth
        {
            get{ return m_pAs.Width;}
            set 
            {
                // Negative or zero widths end up as 1. The setter redraws directly through
                // CalculateInt and does not go through OnPropertyChanged.
                int width = 1;
                SetProperty("CurTrk", ref width, value);
                m_pAs.Width = Math.Max(1, width);
                CalculateInt();
            }
        }
        CSeePen m_pAs = new CSeePen();



        [DisplayName("Direction Source")]
        [Browsable(true)]
        public SideViewDirection Direction
        {
            get { return m_dir;}
            set{ SetProperty("Direction", ref m_dir, value);}
        }
        SideViewDirection m_dir = SideViewDirection.PlaneCrs;


        /// <summary>
        /// Default size is 300 by 200 pixels.
        /// </summary>
        public SideSym(GalveDex.XML.Structure.Base.PageBase parent)
            : base(parent, false, 0, 0, 300, 200)
        {
            Device.SideSymDefaults(this);

            TextColor = Color.Black;

            // Replaces the inherited list of visible property names with only the ones this symbol
            // exposes.
            visibleProperties.Clear();
            visibleProperties.AddRange(new string[] { "Location", "Size", "FontSize", "FontFlags", "TextColor",
                "GradientStartColor", "GradientEndColor", "FillTerrainPen", "FillTerrainPenW",
                "FillTerrainBrush", "GridColor", "GridWidth", "GridStyle", "ShowAirspaceLabels",
                "Arrival", "Arrival0", "CurTrk", "AsWidth", "Direction"});


            // Random shape factors: r1 is in 4..8 and r3 in 5..13 (the sine frequencies), and r2
            // is 1/(1+k) for k in 0..99, which scales the whole profile down. Each height is
            // 500·sin(i·π·r3/100)·i·r2·sin(i·π·r1/100), so alts[0] is always 0 and the amplitude
            // grows with i; with r2 = 1 it can reach about ±49 500.
            float r1 = 4+rand.Next(5);
            float r2 = 1.0f / (1.0f + rand.Next(N_ALTS));
            float r3 = 5+rand.Next(9);
            for (int i = 0; i < N_ALTS; i++)
                alts[i] = (int)(500 * Math.Sin(i * Math.PI * r3 / 100.0) * i * r2 * Math.Sin(i * Math.PI * r1 / 100.0));

            m_pArrival.Color = Globals.COLOR_MAGENTA;
            m_pArrival.Width = 2;

            m_pArrival0.Color = Globals.COLOR_YELLOW;
            m_pArrival0.Width = 2;

            m_pCurTrk.Color = Globals.COLOR_DARKGRAY;
            m_pCurTrk.Width = 2;

            m_pAs.Width = 1;
            
            // Set before the first CalculateInt so that call actually draws; earlier property
            // writes were ignored by the guard.
            initialized = true;
            CalculateInt();

            //Set up the onchange events
            m_pArrival.OnProperyChanged += new CSeePen.VoidEvent(OnPropertyChanged);
            m_pArrival0.OnProperyChanged += new CSeePen.VoidEvent(OnPropertyChanged);
            m_pCurTrk.OnProperyChanged += new CSeePen.VoidEvent(OnPropertyChanged);
        }


        //Deallocation
        ~SideSym()
        {
            // Detaches this symbol's handler from the three track pens when the finalizer runs.
            m_pArrival.OnProperyChanged -= new CSeePen.VoidEvent(OnPropertyChanged);
            m_pArrival0.OnProperyChanged -= new CSeePen.VoidEvent(OnPropertyChanged);
            m_pCurTrk.OnProperyChanged -= new CSeePen.VoidEvent(OnPropertyChanged);
        }




        protected override void OnPropertyChanged()
        {
            // Rebuilds the cached bitmap before invalidating, so the paint that follows shows the
            // new values.
            base.OnPropertyChanged();
            CalculateInt();
            Invalidate();
        }



        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            if (surface != null)
                surface.Dispose();
            // The old bitmap is disposed and replaced at the new size before redrawing; OnPaint
            // stretches it into Bounds.
            surface = new Bitmap(this.Width, this.Height);
            CalculateInt();
        }



        /// <summary>
        /// Renders every layer into surface in order: background, airspace, terrain, grid, tracks,
        /// glider. Later layers paint over earlier ones. The canvas text and pen colours are saved
        /// at the start and restored at the end.
        /// </summary>
        protected void CalculateInt()
        {
            if (!initialized)
                return;

            //store the canvas values
            Color itsTextColor = m_canvas.GetTextColor();
            Color itsPenColor = m_canvas.GetPenColor();
            // Height of a four-digit string, used to place grid and arrival labels just above
            // their lines.
            Size txtHeight = m_canvas.GetTextExtent("9999"); //let's estimate the readble stuff..

            //set up the area
            Rectangle rc = new Rectangle(0, 0, this.Width, this.Height);
            System.Drawing.Graphics itsCanvas = System.Drawing.Graphics.FromImage(surface);
            m_canvas.SetSurface(itsCanvas);
            itsCanvas.Clear(Color.Transparent);

            // The bitmap is cleared before this check, so a zero-sized control keeps a transparent
            // surface.
            if (this.Height <= 0 || this.Width <= 0)
                return;

            // A transparent pen keeps the solid background rectangle borderless.
            m_canvas.SetPenColor(Color.Transparent);

            //draw background gradient
            if (m_clrGradientStartColor == m_clrGradientEndColor)
            {
                m_canvas.SetBrushColor(m_clrGradientStartColor);
                m_canvas.Rectangle(rc);
            }
            else
            {
                // An angle of 90 degrees runs the gradient top to bottom, from the start colour to
                // the end colour.
                LinearGradientBrush brush = new LinearGradientBrush(rc,
                    m_clrGradientStartColor, m_clrGradientEndColor, 90);
                itsCanvas.FillRectangle(brush, rc);
            }



            Point[] pts = new Point[N_ALTS + 2]; //the points
            // Both limits start at 0, so the vertical range always includes height 0 even when
            // every sample is positive or negative.
            int minVal = 0;
            int maxVal = 0;
            //calculate the points
            int i; 
            for (i = 0; i < N_ALTS; i++)
            {
                if (alts[i] > maxVal)
                    maxVal = alts[i];
                if (alts[i] < minVal)
                    minVal = alts[i];
            }
           // Adds N_ALTS and doubles the top of the range, leaving headroom so the terrain fills
           // only the lower part of the panel.
           maxVal += N_ALTS;
           maxVal *= 2;
            // Linear map with a negative slope: minVal lands on rc.Bottom and maxVal on y 0.
            // Example: Height 200, minVal −1000, raw max 3000 gives maxVal 6200, coefY ≈ −0.0278
            // and absY ≈ 172.2, so height 0 is drawn at y ≈ 172.
            double coefY = (0 - rc.Bottom) / (double)(maxVal - minVal);
            double absY = rc.Bottom - (double)coefY * minVal;
            // Spreads the 100 samples across the width: at Width 300 coefX ≈ 3.03, and sample 99
            // lands on x 300.
            double coefX = rc.Right / (N_ALTS - 1.0);
            for (i = 0; i < N_ALTS; i++)
                pts[i] = new Point((int)(coefX * i), (int)(coefY * alts[i] + absY));
            // These two corners close the profile down to the bottom edge, so the terrain polygon
            // is filled underneath.
            pts[N_ALTS] = new Point(rc.Right, rc.Bottom);
            pts[N_ALTS + 1] = new Point(0, rc.Bottom);

            //where's the plane?
            double yplane = pts[Math.Min((int)(GLIDER_WIDTH / coefX), 99)].Y * 0.6;

            //Draw Airspace
            m_canvas.SetTextAlign(TextAlign.TA_CENTER);
            m_canvas.SetPenColor(Color.Lime);
            m_canvas.SetPenWidth(m_pAs.Width);
            m_canvas.SetBrushColor(Color.Transparent);
            // The airspace spans samples 34..64. Its inner 31 points follow the terrain with y
            // scaled by 0.8, which lifts the outline above the ground.
            int asLen = 33;
            Point[] pAs = new Point[asLen];
            int avgY = 0;
            for (i = 1; i < asLen - 1; i++)
            {
                pAs[i] = pts[i + asLen];
                pAs[i].Y = (int)(pAs[i].Y * 0.8f);
                avgY += pAs[i].Y;
            }
            // The two end points sit at y 0 above the first and last inner points, so the shape
            // rises to the top edge.
            pAs[0] = new Point(pAs[1].X, 0);
            pAs[asLen - 1] = new Point(pAs[asLen - 2].X, 0);
            m_canvas.Polygon(pAs);

            if (m_bShowAirspaceLabels)
            {
                m_canvas.SetTextColor(m_canvas.GetPenColor());
                // The label is centred horizontally, with y set to half the average of the 31
                // inner y values. The text takes the current Lime pen colour.
                m_canvas.ExtTextOut((pAs[0].X + pAs[asLen - 1].X) / 2, avgY / (asLen - 2) / 2, false, Rectangle.Empty, "TSM LEVEC");
            }


            // Restores the caller's text colour after the Lime airspace label.
            m_canvas.SetTextColor(itsTextColor);
            m_canvas.SetPenWidth(1);
            
            //Draw the Terrain
            m_fillTerrain.Select(m_canvas);
            m_canvas.Polygon(pts);
            m_canvas.ClearPattern();

            m_canvas.SetTextAlign(TextAlign.TA_LEFT);

            //Draw the nice grid
            string str;
            int label = 0;

            m_pGrid.Select(ref m_canvas);
            //Horizontal
             m_canvas.SetPenColor(Color.FromArgb(186, 47, 57));
            bool first = true;
            // Horizontal lines every 50 px upward from Bottom−1, labelled 0, 500, 1000… above each
            // line. At Height 200 the lines fall at 199, 149, 99 and 49. Only the first (bottom)
            // line uses the fixed red pen; the pen then switches to the grid colour.
            for (i = rc.Bottom - 1; i > rc.Top; i -= 50)
            {
                m_canvas.MoveTo(rc.Left, i);
                m_canvas.LineTo(rc.Right, i);
                
                str = String.Format("{0}☓", label);
                m_canvas.ExtTextOut(26, i - txtHeight.Height, false, Rectangle.Empty, str);
                label += 500;
                if (first)
                {
                    m_canvas.SetPenColor(m_pGrid.Color);
                    first = false;
                }
            }

            //Vertical
            m_canvas.SetPenColor(Color.FromArgb(186, 47, 57));
            first = true;
            int rlabel = 0;
            // Vertical lines every 50 px starting at x 25, so the first line matches the glider's
            // start x. That first line is red and unlabelled. rlabel still advances there, so x 75
            // is labelled 10, x 125 is labelled 20, and so on.
            for (i = rc.Left + 25; i < rc.Right; i += 50)
            {
                m_canvas.MoveTo(i, rc.Top);
                m_canvas.LineTo(i, rc.Bottom);
                if (first)
                {
                    m_canvas.SetPenColor(m_pGrid.Color);
                    first = false;
                }
                else
                {
                    str = String.Format("{0}☎", rlabel);
                    m_canvas.ExtTextOut(i + 1, rc.Bottom - txtHeight.Height, false, Rectangle.Empty, str);
                }

                rlabel += 10;
            }

            m_canvas.SetPenWidth(1f);
            m_canvas.ClearPattern();


            ////////////////////////////////////////
            //Draw the tracks
            rlabel = Math.Max(25, rc.Width - BACK_WIDTH - 1);
            int yplaneArr = pts[Math.Min((int)(rlabel / coefX), 99)].Y;
            
            m_pArrival0.Select(ref m_canvas);
            // Both arrival lines start at x 25 and end at the arrival point. Arrival0 starts at
            // 1.1 times the plane y (lower on screen), Arrival at 0.6 times it (higher).
            m_canvas.MoveTo(25, (int)(yplane * 1.1));
            m_canvas.LineTo(rlabel, yplaneArr);

            m_pArrival.Select(ref m_canvas);
            m_canvas.MoveTo(GLIDER_WIDTH, (int)(yplane * 0.6));
            m_canvas.LineTo(rlabel, yplaneArr);
            m_canvas.ClearPattern();


            //Draw the track to arrival airport
            m_canvas.MoveTo(rlabel, yplaneArr);
            m_canvas.LineTo(rlabel, rc.Bottom);
            m_canvas.SetTextColor(m_canvas.GetPenColor());
            m_canvas.SetTextAlign(TextAlign.TA_RIGHT);
            m_canvas.ExtTextOut(rlabel - 1, (int)(rc.Bottom - txtHeight.Height * 2.2f), false, Rectangle.Empty, "Celje");


            //Draw yellow airpath glider
            m_pCurTrk.Select(ref m_canvas);
            // The current track starts at the glider's own height.
            m_canvas.MoveTo(GLIDER_WIDTH, (int)(yplane));
            m_canvas.LineTo(rlabel, yplaneArr);
            m_canvas.ClearPattern();

            //////////////////////////////////////////
            //Draw the plane
            m_canvas.SetPenWidth(1);
            m_canvas.SetPenColor(Color.Black);
            m_canvas.SetBrushColor(Color.White);

            // The glider's local origin is x 13 and 5 px above the plane y. Each unit coordinate
            // is multiplied by 25 and offset; for example (1.00, 0.18) becomes x 38 and y about
            // yms + 4.
            int xms = 13;
            int yms = (int)(yplane - 5);
            Point[] glpts = ScalePoints(glider, glider.Length / 2, GLIDER_WIDTH, xms, yms);
            m_canvas.Polygon(glpts);
            glpts = ScalePoints(cabin, cabin.Length / 2, GLIDER_WIDTH, xms, yms);
            m_canvas.Polygon(glpts);
            glpts = ScalePoints(wing, wing.Length / 2, GLIDER_WIDTH, xms, yms);
            m_canvas.Polygon(glpts);

            // Restores the colours captured at the start so other drawing on the shared canvas is
            // unaffected.
            m_canvas.SetTextColor(itsTextColor);
            m_canvas.SetPenColor(itsPenColor);

            itsCanvas.Dispose();
        }

        /// <summary>
        /// Point i is built from normPoints[2i] and normPoints[2i+1], so ptsCount must not exceed
        /// half the array length. Results are truncated toward zero by the int casts.
        /// </summary>
        Point[] ScalePoints(double[] normPoints, int ptsCount, float scalef, int offsetX, int offsetY)
        {
            Point[] returnVal = new Point[ptsCount];

            for (int i = 0, j = 0; i < ptsCount; i++)
            {
                returnVal[i] = new Point((int)(normPoints[j] * scalef + offsetX),
                    (int)(normPoints[j+1] * scalef + offsetY));
                j+=2;
            }
            
            return returnVal;
        }



        protected override void OnPaint(Graphics g)
        {
            // Only copies the cached bitmap; all the layer drawing happens in CalculateInt.
            if (surface != null)
                g.DrawImage(surface, this.Bounds);
            else
                g.FillRectangle(new SolidBrush(Color.Black), this.Bounds);
        }


        protected internal override GalveDex.Symbols.Base.Style GetParentStyle()
        {
            // This symbol reports no parent style.
            return null;
        }


        #region Serialization

        protected void ReadFillXml(XmlReader reader)
        {
            // When the reader is not yet on the fill element, it advances one node and skips
            // whitespace to reach it.
            if (reader.LocalName != "fill")
            {
                reader.Read();
                reader.MoveToContent();
            }

            //Get atributes
            if (reader.LocalName == "fill")
            {
                // Each attribute falls back to the current value, so missing attributes leave the
                // terrain fill unchanged.
                m_fillTerrain.m_pen = Tools.ReadColorAttrDef(reader, "tpen", m_fillTerrain.m_pen);
                m_fillTerrain.m_penWidth = (uint)Tools.ReadIntAttrDef(reader, "tpenw", (int)m_fillTerrain.m_penWidth);
                m_fillTerrain.m_brush = Tools.ReadColorAttrDef(reader, "tbrush", m_fillTerrain.m_brush);

                // Both branches move the reader past the fill element, whether it has content or
                // is self-closing.
                if (!reader.IsEmptyElement)
                    reader.ReadElementString("fill");
                else
                    reader.Read(); //Next thing
            }
        }


        protected void WriteFillXml(XmlWriter writer)
        {
            writer.WriteStartElement("fill");
            // Colours are written as hex strings, the form ReadColorAttrDef reads back.
            writer.WriteAttributeString("tpen", Tools.ConvertToHex(m_fillTerrain.m_pen));
            writer.WriteAttributeString("tpenw", m_fillTerrain.m_penWidth.ToString());
            writer.WriteAttributeString("tbrush", Tools.ConvertToHex(m_fillTerrain.m_brush));
            writer.WriteEndElement();
        }



        public override void ReadXml(XmlReader reader)
        {
            // The fields are assigned directly, not through the property setters; the single
            // CalculateInt at the end redraws once everything is loaded.
            reader.MoveToContent();

            ReadBaseAttr(reader);

            m_bShowAirspaceLabels = Tools.ReadBoolAttrDef(reader, "alabels", m_bShowAirspaceLabels);

            m_clrGradientStartColor = Tools.ReadColorAttrDef(reader, "cgrad1", m_clrGradientStartColor);
            m_clrGradientEndColor = Tools.ReadColorAttrDef(reader, "cgrad2", m_clrGradientEndColor);

           
            m_pGrid.Color   = Tools.ReadColorAttrDef(reader, "cgrid", m_pGrid.Color);
            m_pGrid.Width = Tools.ReadIntAttrDef(reader, "wgrid", m_pGrid.Width);
            m_pGrid.Style = Tools.ReadEnumAttrDef<ePenStyle>(reader, "sgrid", m_pGrid.Style);

            m_pAs.Width = Tools.ReadIntAttrDef(reader, "aspen", m_pAs.Width);

            m_dir = Tools.ReadEnumAttrDef<SideViewDirection>(reader, "dirsrc", m_dir);

            // Consumes the pen and font child elements in any order and stops at the first unknown
            // start element. That element is expected to be fill, which WriteXml writes last and
            // ReadFillXml picks up next.
            bool done = false;
            while (!done && reader.Read()) 
            {
                if (reader.IsStartElement())
                {
                    switch (reader.LocalName)
                    {
                        case "arrival":
                            m_pArrival.LoadXML(reader);
                            break;

                        case "arrival0": 
                            m_pArrival0.LoadXML(reader);
                            break;

                        case "curtrk":
                            m_pCurTrk.LoadXML(reader);
                            break;

                        case "font":
                            ReadFontAttributes(reader);
                            break;


                       default:
                           done = true;
                           break;
                    }
                }
            }

            // Leaves the reader positioned after the fill element.
            ReadFillXml(reader);
            CalculateInt();
        }


        public override void WriteXml(XmlWriter writer)
        {
            writer.WriteStartElement("sidesym");

            WriteBaseAttr(writer);

            // alabels is written only when labels are off. A missing attribute on read keeps the
            // default true, so the setting round-trips.
            if (!m_bShowAirspaceLabels)
                writer.WriteAttributeString("alabels", Tools.ConvertToInt(m_bShowAirspaceLabels).ToString());

            writer.WriteAttributeString("cgrad1", Tools.ConvertToHex(m_clrGradientStartColor));
            writer.WriteAttributeString("cgrad2", Tools.ConvertToHex(m_clrGradientEndColor));

            writer.WriteAttributeString("cgrid", Tools.ConvertToHex(m_pGrid.Color));
            writer.WriteAttributeString("wgrid", m_pGrid.Width.ToString());
            // Enum values are stored as their integer values, for both the grid style and the
            // direction source.
            writer.WriteAttributeString("sgrid", ((int)m_pGrid.Style).ToString());

            writer.WriteAttributeString("aspen", m_pAs.Width.ToString());

            writer.WriteAttributeString("dirsrc", ((int)m_dir).ToString());

            writer.WriteStartElement("arrival");
            m_pArrival.WriteXML(writer);
            writer.WriteEndElement();

            writer.WriteStartElement("arrival0");
            m_pArrival0.WriteXML(writer);
            writer.WriteEndElement();

            writer.WriteStartElement("curtrk");
            m_pCurTrk.WriteXML(writer);
            writer.WriteEndElement();

            // Font and fill must stay last and in this order, because ReadXml ends its child loop
            // at the first element it does not recognise.
            WriteFontXml(writer);
            WriteFillXml(writer);

            writer.WriteEndElement();
        }

        #endregion


        public override string ToString()
        {
            // Returns the fixed name "Side View" for every instance.
            return "Side View";
        }
    }
}
