/*
 * Draws a tape symbol as a stack of seven labelled bands with two pointers, and saves and loads
 * its settings as XML attributes. The constructor trims and extends the base class's list of
 * visible property names and sets defaults through the property setters. It also makes the symbol
 * 25 by 200 pixels, so it starts in the vertical layout. OnPaint builds a fixed set of band edges
 * and picks a scale that either fits the whole tape or shows m_dRange units centred on a pointer
 * value. It then fills the bands, outlines the bounds and draws the current and requested
 * pointers, restoring the canvas state afterwards. ReadXml and WriteXml use matching attribute
 * names for this symbol's own settings.
 */
using System;
using System.Collections.Generic;
using GalveDex.Core;
using GalveDex.GUI.Editors.ColorEditor;
using GalveDex.Core.Converters;
using System.Drawing.Design;
using System.ComponentModel;
using System.Drawing;
using GalveDex.XML.Structure.Base;
using System.Xml;

namespace GalveDex.Symbols
{
    /// <summary>
    /// Defines flaps symbol properties and behaviour
    /// </summary>
    [Serializable()]
    internal class FlapsSym : Base.TapeBaseSym
    {
        /// <summary>
        /// Clamps given value within certain values
        /// </summary>
        /// <param name="min">Minimum value to be tolerated</param>
        /// <param name="val">Value to be clamped</param>
        /// <param name="max">Maximum value ot be tolerated</param>
        /// <returns>Returns 'val' clamped wihtin [min, max] interval</returns>
        private byte clamp(byte min, byte val, byte max)
        {
            // Applies the upper bound first, then the lower: clamp(1, 0, 10) gives 1 and clamp(1,
            // 25, 10) gives 10. If min is above max, the result is always min.
            return System.Math.Max(min, System.Math.Min(val, max));
        }

        #region Requested pointer properties
        private bool m_bShowPointer;                        // Show or don't show the pointer
        [Browsable(true)]
        [Category("Requested Pointer")]
        [DisplayName("Show")]
        [TypeConverter(typeof(YesNoConverter))]
        public bool ShowPointer
        {
            get { return this.m_bShowPointer; }
            // The string passed to SetProperty is the property's own name, the same text the
            // constructor adds to visibleProperties, so renaming a property means changing both.
            set { SetProperty("ShowPointer", ref this.m_bShowPointer, value); }            
        }

        private System.Drawing.Color m_colPointerReq;       // Pointer color
        [Browsable(true)]
        [Category("Requested Pointer")]
        [DisplayName("Color")]
        [Editor(typeof(GalveDex.GUI.Editors.ColorEditor.CustomColorEditor), typeof(UITypeEditor))]
        public System.Drawing.Color PointerColor
        {
            get { return this.m_colPointerReq; }
            // Fill colour of the requested pointer polygon that OnPaint draws at m_dPointerValue.
            set { SetProperty("PointerColor", ref this.m_colPointerReq, value); }
        }
        
        private byte m_iPointerWidth;                       // Pointer width
        [Browsable(true)]
        [Category("Requested Pointer")]
        [DisplayName("Width")]        
        public byte PointerWidth
        {
            get { return this.m_iPointerWidth; }
            // Widths are kept within 1 to 10 pixels before storing, so setting 0 stores 1 and
            // setting 40 stores 10. OnPaint uses this value as the requested pointer's band
            // thickness and derives the flare size from it.
            set { SetProperty("PointerWidth", ref this.m_iPointerWidth, clamp(1, value, 10)); }
        }



        private System.Drawing.Color m_colPointerCur;       // Current position pointer color
        [Browsable(true)]
        [Category("Current Pointer")]
        [DisplayName("Color")]
        [Editor(typeof(GalveDex.GUI.Editors.ColorEditor.CustomColorEditor), typeof(UITypeEditor))]
        public System.Drawing.Color CurrentPointer
        {
            get { return this.m_colPointerCur; }
            // Fill colour of the current pointer polygon that OnPaint places at the interpolated
            // current position.
            set { SetProperty("CurrentPointer", ref this.m_colPointerCur, value); }
        }

        private byte m_iCurPointerWidth;                    // Current pointer width
        [Browsable(true)]
        [Category("Current Pointer")]
        [DisplayName("Width")]        
        public byte CurrentWidth
        {
            get { return this.m_iCurPointerWidth; }
            // Uses the same 1 to 10 clamp as PointerWidth. OnPaint centres a band this many pixels
            // thick on the current position, so a width of 2 spans one pixel either side.
            set { SetProperty("CurrentWidth", ref this.m_iCurPointerWidth, clamp(1, value, 10)); }
        }

        /// <summary>
        /// OnPaint reads this flag to choose the current position: 2 when set and 2.2 when clear.
        /// This moves the current pointer and, when centring is on, the whole tape.
        /// </summary>
        private bool m_bSnapCurPointer;                     // Does current pointer snap to fixed position
        [Browsable(true)]
        [Category("Current Pointer")]
        [DisplayName("Snap")]
        [TypeConverter(typeof(YesNoConverter))]
        public bool CurrentSnap
        {
            get { return this.m_bSnapCurPointer; }
            set { SetProperty("CurrentSnap", ref this.m_bSnapCurPointer, value); }
        }

        /// <summary>
        /// When set, OnPaint centres the tape on a value interpolated from the current position
        /// instead of on m_dPointerValue. The requested pointer still uses m_dPointerValue.
        /// </summary>
        private bool m_bCenterCurPtr;                       // Is current pointer an analog one
        [Browsable(true)]
        [Category("Current Pointer")]
        [DisplayName("In Center")]
        [TypeConverter(typeof(YesNoConverter))]
        public bool CurrentCenter
        {
            get { return this.m_bCenterCurPtr; }
            set { SetProperty("CurrentCenter", ref this.m_bCenterCurPtr, value); }
        }

        #endregion

        #region Appearance properties
        
        /// <summary>
        /// Selects the scaling mode in OnPaint. When set, everything from the base value to the
        /// largest band edge is fitted into the bounds. When clear, a window of m_dRange units is
        /// centred on the pointer value. The flag also selects which base value and band edges are
        /// used.
        /// </summary>
        private bool m_bShowAll;
        [Browsable(true)]
        [Category("Appearance")]
        [DisplayName("Show entire tape")]
        [TypeConverter(typeof(YesNoConverter))]
        public bool ShowAll
        {
            get { return this.m_bShowAll; }
            set { SetProperty("ShowAll", ref this.m_bShowAll, value); }
        }
        #endregion

        #region Tape color properties
        /// <summary>
        /// Fill for the band whose index is within 0.5 of the current position. Every other band
        /// uses OddColor or EvenColor, chosen by index parity.
        /// </summary>
        private System.Drawing.Color m_colCurr;
        [Browsable(true)]
        [Category("Tape Color")]
        [DisplayName("Current")]
        [Editor(typeof(GalveDex.GUI.Editors.ColorEditor.CustomColorEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public System.Drawing.Color CurrentColor
        {
            get { return this.m_colCurr; }
            set { SetProperty("CurrentColor", ref this.m_colCurr, value); }
        }

        /// <summary>
        /// Used for the bands at odd indexes 1, 3 and 5, labelled "+1", "-1" and "S", unless one of
        /// them is the current band.
        /// </summary>
        private System.Drawing.Color m_colOdd;
        [Browsable(true)]
        [Category("Tape Color")]
        [DisplayName("Odd")]
        [Editor(typeof(GalveDex.GUI.Editors.ColorEditor.CustomColorEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public System.Drawing.Color OddColor
        {
            get { return this.m_colOdd; }
            set { SetProperty("OddColor", ref this.m_colOdd, value); }
        }

        /// <summary>
        /// Used for the bands at even indexes 0, 2, 4 and 6, labelled "+2", "0", "-2" and "S1",
        /// unless one of them is the current band.
        /// </summary>
        private System.Drawing.Color m_colEven;
        [Browsable(true)]
        [Category("Tape Color")]
        [DisplayName("Even")]
        [Editor(typeof(GalveDex.GUI.Editors.ColorEditor.CustomColorEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public System.Drawing.Color EvenColor
        {
            get { return this.m_colEven; }
            set { SetProperty("EvenColor", ref this.m_colEven, value); }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Sets defaults through the public setters, so the widths pass through clamp and each
        /// change goes through SetProperty. The base fields such as m_dRange are assigned directly.
        /// </summary>
        public FlapsSym(PageBase parentPage)
            : base(parentPage)
        {
            // We don't plan to have these guys here
            visibleProperties.Remove("CounterFlags");
            visibleProperties.Remove("CounterColor");
            visibleProperties.Remove("CounterSize");
            visibleProperties.Remove("RoundCorners");

            // Adds the eleven properties declared in this class. Each string must spell one of
            // those property names exactly.
            visibleProperties.AddRange(new String[] { "ShowPointer", "PointerColor", "PointerWidth", 
            "CurrentPointer", "CurrentWidth", "CurrentSnap", "CurrentCenter", "OddColor", "EvenColor", 
            "CurrentColor", "ShowAll" });

            // In windowed mode, OnPaint maps m_dRange units onto the full height or width. With
            // 100 units on 200 pixels, each unit is 2 pixels and the view spans 50 units either
            // side of the centred value.
            m_dRange = 100;
            m_dTickMajor = 10;
            m_dTickMinor = 5;

            // Default value for the requested pointer. With centring off, it is also the value
            // placed at the middle of the tape.
            m_dPointerValue = 150;
            m_eValueType = Base.eValueType.evtIntegral;
            m_bTrendOverlay = false;

            this.ShowPointer = true;
            this.PointerColor = Core.Globals.COLOR_MAGENTA;
            this.PointerWidth = 4;

            this.CurrentPointer = Core.Globals.COLOR_WHITE;
            this.CurrentWidth = 2;
            this.CurrentSnap = true;
            this.CurrentCenter = m_bCenterCurPtr;
            // An alpha of 0xDD (221 of 255) makes the three band fills slightly translucent over
            // whatever is drawn beneath them.
            this.CurrentColor    = System.Drawing.Color.FromArgb(0xDD, 0, 125, 0);
            this.OddColor   = System.Drawing.Color.FromArgb(0xDD, 61, 61, 61);
            this.EvenColor  = System.Drawing.Color.FromArgb(0xDD, 0, 0, 0);
            this.m_canvas.SetTextColor(Core.Globals.COLOR_WHITE);
            this.MinimumSize = new Size(25, 25);
            // Keeps the current position and sets a 25 by 200 size. Because the height exceeds the
            // width, IsVertical returns true and OnPaint uses the vertical layout.
            this.Bounds = new System.Drawing.Rectangle(this.Bounds.X, this.Bounds.Y, 25, 200);
        }
        #endregion
        #region Utilities

        /// <summary>
        /// Layout switch for OnPaint: only bounds that are strictly taller than wide count as
        /// vertical, so a square symbol is drawn in the horizontal layout.
        /// </summary>
        bool IsVertical()
        {
            return this.Bounds.Height > this.Bounds.Width;
        }
        #endregion
        #region TapeBaseSym

        /// <summary>
        /// Paints the symbol in a <see cref="Graphics"/> surface
        /// </summary>
        /// <param name="g">The surface for painting the symbol on</param>
        protected override void OnPaint(Graphics g)
        {
            // Band labels in drawing order. Index i pairs with values[i], and the parity of i
            // picks the odd or even fill.
            String[] strTicks = { "+2", "+1", "0", "-1", "-2", "S", "S1" };
            // The base value is the near edge of band 0: 90 in whole-tape mode and 106 otherwise.
            // Each values[i] is the far edge of band i, so band i spans from the previous edge to
            // values[i].
            double rBaseVal = this.m_bShowAll ? 90 : 106;
            // Edges must rise with the index. A band whose edge does not exceed the previous one
            // gets no size in pixels and is skipped when drawing.
            double[] values = this.m_bShowAll ? new double[] { 120, 150, 180, 210, 240, 270, 300 } : new double[] { 125, 155, 180, 220, 245, 260, 300 };
            // Current position in band units: the integer part picks a band and the fraction moves
            // within it. It must stay below 6, because the interpolation reads values[lower + 1].
            double curVal = this.m_bSnapCurPointer ? 2 : 2.2;

            // All drawing below goes to this Graphics through m_canvas. The alignment set here
            // applies to every label drawn with ExtTextOut.
            m_canvas.SetSurface(g);
            m_canvas.SetTextAlign(Core.Enums.TextAlign.TA_CENTER | Core.Enums.TextAlign.TA_BASELINE);

            // The pen colour is saved first because both the no-data cross and the normal path
            // change it and then restore it from this copy.
            System.Drawing.Color penBkLast = m_canvas.GetPenColor();
            double rPointerValue = 0;
            int lower;
            double curLower, curCur, curUpper, boundLower, boundUpper;

            // Chooses the value to centre the tape on. With ShowAll off and curVal 2.2, lower is 2
            // and the edges are 155, 180 and 220. The midpoints are then 167.5 and 200, giving
            // 167.5 + 32.5 * 0.2 = 174. With snap on, curVal 2 gives 167.5.
            if (this.m_bCenterCurPtr)
            {
                if (curVal != Globals.NODATA)
                {
                    lower = (int)System.Math.Floor(curVal);

                    // Band 0 has no earlier edge, so the base value is used as the previous
                    // neighbour.
                    curLower = ((lower == 0) ? rBaseVal : values[lower - 1]) * 1d;
                    curCur = values[lower] * 1d;
                    curUpper = values[lower + 1] * 1d;

                    boundLower = (curLower + curCur) / 2;
                    boundUpper = (curCur + curUpper) / 2;

                    // Interpolates linearly between the midpoint below and the midpoint above the
                    // band's edge, using the fractional part of curVal.
                    rPointerValue = boundLower + (boundUpper - boundLower) * (curVal - lower);
                }
                else
                {
                    rPointerValue = Globals.NODATA;
                }
            }
            else
            {
                // Without centring, the tape is centred on m_dPointerValue, which is 150 by
                // default.
                rPointerValue = m_dPointerValue;
            }

            // A NODATA centre value leaves nothing to scale against, so a red cross inset 5 pixels
            // from the corners is drawn instead of the tape.
            if (rPointerValue == Globals.NODATA || strTicks == null || values == null)
            {
                m_canvas.Rectangle(Bounds);
                m_canvas.SetPenColor(Core.Globals.COLOR_RED);
                m_canvas.SetPenWidth(3);
                m_canvas.MoveTo(Bounds.Left + 5, Bounds.Top + 5);
                m_canvas.LineTo(Bounds.Right - 5, Bounds.Bottom - 5);
                m_canvas.MoveTo(Bounds.Left + 5, Bounds.Bottom - 5);
                m_canvas.LineTo(Bounds.Right - 5, Bounds.Top + 5);
                m_canvas.SetPenWidth(1);
                m_canvas.SetPenColor(penBkLast);
            }
            else
            {
                // Saves the caller's clip and clips to the symbol bounds, so bands and pointer
                // flares past the edge are cut off. The saved clip is put back at the end of this
                // branch.
                Region regBkLast = m_canvas.GetSurface().Clip;
                m_canvas.GetSurface().Clip = new Region(Bounds);
                System.Drawing.Color brushBkLast = m_canvas.GetBrushColor();
                Core.Enums.FontFlags txtBlkLast = m_canvas.GetTextFlags();

                // Band fills use a transparent pen so adjacent bands meet without outlines. The
                // frame is drawn once, after the bands.
                m_canvas.SetPenColor(Core.Globals.COLOR_TRANSPARENT);
                
                double multiplier, offset, value;
                int i;

                if (IsVertical())
                {
                    if (this.m_bShowAll)
                    {
                        // Whole-tape scale: the range runs from the base value to the largest band
                        // edge, stopping at the first empty label. With the whole-tape values,
                        // that is 90 to 300.
                        double xMin = rBaseVal;
                        double xMax = xMin;
                        for (i=0; i<7; i++)
                        {
                            if (strTicks[i] == "")
                                break;

                            double val = values[i];
                            if ((val != Globals.NODATA) && ((val * 1f) > xMax))
                                    xMax = (double)val;
                        }

                        // The multiplier is negative so larger values sit higher. With Top 0 and
                        // Bottom 200, the multiplier is -200 / 210, about -0.952, and the offset
                        // maps 90 to y = 200 and 300 to y = 0.
                        multiplier = (double)(Bounds.Top - Bounds.Bottom) / ((double)xMax - (xMin = xMin * 1f));
                        offset = Bounds.Bottom - multiplier * xMin;
                    }
                    else
                    {
                        // Windowed scale: m_dRange units fill the height, and the offset puts
                        // rPointerValue at the middle. With Top 0, Height 200, range 100 and a
                        // centre of 174, the multiplier is -2 and the offset is 100 + 348 = 448.
                        // So 174 lands at y = 100, 125 at y = 198 and 220 at y = 8.
                        multiplier = -Bounds.Height / this.m_dRange;
                        offset = (Bounds.Top + Bounds.Bottom) >> 1;

                        if (rPointerValue != Globals.NODATA)
                            offset -= multiplier * rPointerValue;
                    }

                    // Pixel of the base value. The area between it and Bounds.Bottom is filled
                    // with the saved brush colour as tape outside the bands.
                    value = rBaseVal;

                    Core.CRect   rBackground = new Core.CRect(Bounds);
                    rBackground.Top = (int)System.Math.Round(multiplier * value + offset);
                    rBackground.Top = System.Math.Max(rBackground.Top, Bounds.Top);

                    if (rBackground.Height > 0)
                    {                        
                        m_canvas.SetBrushColor(brushBkLast);
                        m_canvas.Rectangle(rBackground.ToRectangle());
                    }

                    // Each pass turns the previous top edge into this band's bottom and sets the
                    // new top from values[i], so bands stack upwards without gaps. Clamping both
                    // edges to the bounds leaves zero or negative height for bands wholly outside
                    // the window, and those are skipped.
                    for (i=0; i<7; i++)
                    {
                        // This test ends the loop only on a label whose first character is the
                        // zero character. With the fixed labels, all seven bands are visited.
                        if (strTicks[i][0] == 0)
                            break;

                        value = values[i];
                        rBackground.Bottom = rBackground.Top;
                        rBackground.Top = (int)System.Math.Round(multiplier * value + offset);
                        rBackground.Top = System.Math.Max(rBackground.Top, Bounds.Top);
                        rBackground.Bottom = System.Math.Min(rBackground.Bottom, Bounds.Bottom);

                        if (rBackground.Height > 0)
                        {
                            // The band whose index is within 0.5 of curVal is highlighted. Both 2
                            // and 2.2 highlight band 2, labelled "0".
                            if (System.Math.Abs(curVal - (double)i) < .5)
                                m_canvas.SetBrushColor(this.CurrentColor);
                            else
                                m_canvas.SetBrushColor(((i % 2) == 1) ? this.OddColor : this.EvenColor);

                            m_canvas.Rectangle(rBackground.ToRectangle());
                            m_canvas.ExtTextOut(true, rBackground.ToRectangle(), strTicks[i]);
                        }
                    }

                    // The area above the last band edge, up to Bounds.Top, gets the saved brush
                    // colour, matching the fill below the base value.
                    rBackground.Bottom = System.Math.Min(rBackground.Top, Bounds.Bottom);
                    rBackground.Top = Bounds.Top;

                    if (rBackground.Height > 0)
                    {
                        m_canvas.SetPenColor(Core.Globals.COLOR_TRANSPARENT);
                        m_canvas.SetBrushColor(brushBkLast);
                        m_canvas.Rectangle(rBackground.ToRectangle());
                    }

                    // Frame pass: the restored pen with a transparent brush outlines the bounds on
                    // top of the bands.
                    m_canvas.SetPenColor(penBkLast);
                    m_canvas.SetBrushColor(Globals.COLOR_TRANSPARENT);
                    m_canvas.Rectangle(Bounds);

                    if (curVal != Globals.NODATA)
                    {
                        // Repeats the centring interpolation in pixels. vLower and vUpper are the
                        // pixel midpoints between this band's edge and its neighbours, and y moves
                        // between them by the fraction of curVal. In the windowed example with
                        // curVal 2.2, vLower is 113, vUpper is 48 and y is 100, the tape's centre.
                        lower = (int)System.Math.Floor(curVal);

                        curLower = ( lower == 0 ) ? rBaseVal : values[lower - 1];
                        curCur = values[lower];
                        curUpper = values[lower + 1];

                        int uLower = (int)System.Math.Round(multiplier * curCur + offset);
                        int vLower = (int)(System.Math.Round(multiplier * curLower + offset) + uLower) / 2;
                        int vUpper = (uLower + (int)System.Math.Round(multiplier * curUpper + offset)) / 2;                        

                        int y = (int)((float)vLower + ((float)vUpper - (float)vLower) * (curVal - (float)lower));
                        int ptrTop = (int)System.Math.Round(y - m_iCurPointerWidth * 0.5);
                        int ptrBottom = ptrTop + m_iCurPointerWidth;
                        // barOut is how far the flare reaches beyond the band on each side: 5 plus
                        // half the width in integer division, so a width of 2 gives 6.
                        int barOut = 5 + m_iCurPointerWidth / 2;                        
                        
                        m_canvas.SetBrushColor(this.CurrentPointer);
                        m_canvas.SetPenColor(Core.Globals.COLOR_TRANSPARENT);

                        Core.CRect rPointer = new Core.CRect(Bounds);

                        // An eight-point outline: a band across the full width that widens by
                        // barOut above and below near one end. When left aligned the flare is at
                        // the right edge, otherwise at the left.
                        if (m_bLeftAligned)
                        {
                            Point[] curPtr = new Point[8];
                            curPtr[0] = new Point(rPointer.Right, ptrTop - barOut);
                            curPtr[1] = new Point(rPointer.Right - 1, ptrTop - barOut);
                            curPtr[2] = new Point(rPointer.Right - 1 - barOut, ptrTop);
                            curPtr[3] = new Point(rPointer.Left, ptrTop);
                            curPtr[4] = new Point(rPointer.Left, ptrBottom);
                            curPtr[5] = new Point(rPointer.Right - 1 - barOut + 1, ptrBottom);
                            curPtr[6] = new Point(rPointer.Right - 1, ptrBottom + barOut - 1);
                            curPtr[7] = new Point(rPointer.Right, ptrBottom + barOut - 1);
                            m_canvas.Polygon(curPtr);
                        }
                        else
                        {
                            Point[] curPtr = new Point[8];
                            curPtr[0] = new Point(rPointer.Left, ptrTop - barOut);
                            curPtr[1] = new Point(rPointer.Left + 1, ptrTop - barOut);
                            curPtr[2] = new Point(rPointer.Left + 1 + barOut, ptrTop);
                            curPtr[3] = new Point(rPointer.Right, ptrTop);
                            curPtr[4] = new Point(rPointer.Right, ptrBottom);
                            curPtr[5] = new Point(rPointer.Left + 1 + barOut - 1, ptrBottom);
                            curPtr[6] = new Point(rPointer.Left + 1, ptrBottom + barOut - 1);
                            curPtr[7] = new Point(rPointer.Left, ptrBottom + barOut - 1);
                            m_canvas.Polygon(curPtr);
                        }
                    }

                    // The requested pointer uses m_dPointerValue directly, so with centring off it
                    // sits at the window centre. Its flare is on the side opposite the current
                    // pointer's.
                    if (this.ShowPointer && (m_dPointerValue != Globals.NODATA))
                    {
                        Core.CRect rPointer = new Core.CRect(Bounds);
                        // Unlike the current pointer, this band starts half its width past the
                        // value's pixel and extends a full width from there. With a width of 4 and
                        // the value at y = 100, it covers y = 102 to 106.
                        int y = (int)System.Math.Round(offset + multiplier * m_dPointerValue + m_iPointerWidth * 0.5);
                        int ptrTop = y;
                        int ptrBottom = y + m_iPointerWidth;
                        int barOut = 5 + m_iPointerWidth / 2;                        

                        m_canvas.SetBrushColor(this.PointerColor);
                        m_canvas.SetPenColor(Core.Globals.COLOR_TRANSPARENT);

                        if (m_bLeftAligned)
                        {
                            Point[] reqPtr = new Point[8];
                            reqPtr[0] = new Point(rPointer.Left, ptrTop - barOut);
                            reqPtr[1] = new Point(rPointer.Left + 1, ptrTop - barOut);
                            reqPtr[2] = new Point(rPointer.Left + 1 + barOut, ptrTop);
                            reqPtr[3] = new Point(rPointer.Right, ptrTop);
                            reqPtr[4] = new Point(rPointer.Right, ptrBottom);
                            reqPtr[5] = new Point(rPointer.Left + 1 + barOut - 1, ptrBottom);
                            reqPtr[6] = new Point(rPointer.Left + 1, ptrBottom + barOut - 1);
                            reqPtr[7] = new Point(rPointer.Left, ptrBottom + barOut - 1);
                            m_canvas.Polygon(reqPtr);
                        }
                        else
                        {
                            Point[] reqPtr = new Point[8];
                            reqPtr[0] = new Point(rPointer.Right, ptrTop - barOut);
                            reqPtr[1] = new Point(rPointer.Right - 1, ptrTop - barOut);
                            reqPtr[2] = new Point(rPointer.Right - 1 - barOut, ptrTop);
                            reqPtr[3] = new Point(rPointer.Left, ptrTop);
                            reqPtr[4] = new Point(rPointer.Left, ptrBottom);
                            reqPtr[5] = new Point(rPointer.Right - 1 - barOut + 1, ptrBottom);
                            reqPtr[6] = new Point(rPointer.Right - 1, ptrBottom + barOut - 1);
                            reqPtr[7] = new Point(rPointer.Right, ptrBottom + barOut - 1);
                            m_canvas.Polygon(reqPtr);
                        }
                    }
                }
                else
                {
                    // The horizontal layout mirrors the vertical one, with x in place of y and a
                    // positive multiplier. Values grow to the right, and in whole-tape mode the
                    // base value sits at Bounds.Left.
                    if (this.m_bShowAll)
                    {
                        double xMin = rBaseVal;
                        double xMax = xMin;
                        for (i = 0; i < 7; i++)
                        {
                            if (strTicks[i] == "")
                                break;

                            double val = values[i];
                            if ((val != Globals.NODATA) && ((val * 1f) > xMax))
                                xMax = (double)val;
                        }

                        multiplier = (double)(Bounds.Right - Bounds.Left) / ((double)xMax - (xMin = xMin * 1f));
                        offset = Bounds.Left - multiplier * xMin;
                    }
                    else
                    {
                        // Windowed scale across the width. With Left 0, Width 200, range 100 and a
                        // centre of 150, the multiplier is 2 and the offset is 100 - 300 = -200,
                        // so 150 maps to x = 100.
                        multiplier = (float)Bounds.Width / m_dRange;
                        offset = (Bounds.Left + Bounds.Right) >> 1;

                        if (rPointerValue != Globals.NODATA)
                            offset -= multiplier * rPointerValue;
                    }

                    value = rBaseVal;

                    Core.CRect rBackground = new Core.CRect(Bounds);
                    // The area left of the base value's pixel, clamped to Bounds.Right, is filled
                    // with the saved brush colour.
                    rBackground.Right = (int)System.Math.Round(multiplier * value + offset);
                    rBackground.Right = System.Math.Min(rBackground.Right, Bounds.Right);

                    if (rBackground.Width > 0)
                    {
                        m_canvas.SetBrushColor(brushBkLast);
                        m_canvas.Rectangle(rBackground.ToRectangle());
                    }

                    for (i = 0; i < 7; i++)
                    {
                        if (strTicks[i][0] == 0)
                            break;

                        value = values[i];
                        // The previous right edge becomes this band's left, clamped to
                        // Bounds.Left, so bands stack rightwards. The width check skips bands
                        // outside the window.
                        rBackground.Left = System.Math.Max(rBackground.Right, Bounds.Left);
                        rBackground.Right = (int)System.Math.Round(multiplier * value + offset);
                        rBackground.Right = System.Math.Min(rBackground.Right, Bounds.Right);

                        if (rBackground.Width > 0)
                        {
                            if (System.Math.Abs(curVal - (double)i) < .5)
                                m_canvas.SetBrushColor(this.CurrentColor);
                            else
                                m_canvas.SetBrushColor(((i % 2) == 1) ? this.OddColor : this.EvenColor);

                            m_canvas.Rectangle(rBackground.ToRectangle());
                            m_canvas.ExtTextOut(true, rBackground.ToRectangle(), strTicks[i]);
                        }
                    }

                    // The area right of the last band edge gets the saved brush colour.
                    rBackground.Left = System.Math.Max(rBackground.Right, Bounds.Left);
                    rBackground.Right = Bounds.Right;

                    if (rBackground.Width > 0)
                    {
                        m_canvas.SetPenColor(Core.Globals.COLOR_TRANSPARENT);
                        m_canvas.SetBrushColor(brushBkLast);
                        m_canvas.Rectangle(rBackground.ToRectangle());
                    }

                    m_canvas.SetPenColor(penBkLast);
                    m_canvas.SetBrushColor(Globals.COLOR_TRANSPARENT);
                    m_canvas.Rectangle(Bounds);


                    // Same pixel interpolation as the vertical case. It gives the x centre of a
                    // vertical pointer band that spans the full height.
                    if (curVal != Globals.NODATA)
                    {
                        lower = (int)System.Math.Floor(curVal);

                        curLower = (lower == 0) ? rBaseVal : values[lower - 1];
                        curCur = values[lower];
                        curUpper = values[lower + 1];

                        int uLower = (int)System.Math.Round(multiplier * curCur + offset);
                        int vLower = (int)(System.Math.Round(multiplier * curLower + offset) + uLower) / 2;
                        int vUpper = (uLower + (int)System.Math.Round(multiplier * curUpper + offset)) / 2;

                        int x = (int)((float)vLower + ((float)vUpper - (float)vLower) * (curVal - (float)lower));
                        int ptrLeft = (int)System.Math.Round(x - m_iCurPointerWidth * 0.5);
                        int ptrRight = ptrLeft + m_iCurPointerWidth;
                        int barOut = 5 + m_iCurPointerWidth / 2;

                        m_canvas.SetBrushColor(this.CurrentPointer);
                        m_canvas.SetPenColor(Core.Globals.COLOR_TRANSPARENT);

                        Core.CRect rPointer = new Core.CRect(Bounds);

                        // When left aligned the current pointer flares at the bottom edge,
                        // otherwise at the top. The requested pointer below uses the opposite
                        // edge.
                        if (m_bLeftAligned)
                        {
                            Point[] curPtr = new Point[8];
                            curPtr[0] = new Point(ptrLeft - barOut, rPointer.Bottom);
                            curPtr[1] = new Point(ptrLeft - barOut, rPointer.Bottom - 1);
                            curPtr[2] = new Point(ptrLeft, rPointer.Bottom - 1 - barOut);
                            curPtr[3] = new Point(ptrLeft, rPointer.Top);
                            curPtr[4] = new Point(ptrRight, rPointer.Top);
                            curPtr[5] = new Point(ptrRight, rPointer.Bottom - 1 - barOut);
                            curPtr[6] = new Point(ptrRight + barOut, rPointer.Bottom - 1);
                            curPtr[7] = new Point(ptrRight + barOut, rPointer.Bottom);
                            m_canvas.Polygon(curPtr);
                        }
                        else
                        {
                            Point[] curPtr = new Point[8];
                            curPtr[0] = new Point(ptrLeft - barOut, rPointer.Top);
                            curPtr[1] = new Point(ptrLeft - barOut, rPointer.Top + 1);
                            curPtr[2] = new Point(ptrLeft, rPointer.Top + 1 + barOut);
                            curPtr[3] = new Point(ptrLeft, rPointer.Bottom);
                            curPtr[4] = new Point(ptrRight, rPointer.Bottom);
                            curPtr[5] = new Point(ptrRight, rPointer.Top + 1 + barOut);
                            curPtr[6] = new Point(ptrRight + barOut, rPointer.Top + 1);
                            curPtr[7] = new Point(ptrRight + barOut, rPointer.Top);
                            m_canvas.Polygon(curPtr);
                        }
                    }

                    if (this.ShowPointer && (m_dPointerValue != Globals.NODATA))
                    {
                        Core.CRect rPointer = new Core.CRect(Bounds);
                        // As in the vertical case, the requested band begins half its width past
                        // the value's pixel instead of being centred on it.
                        int x = (int)System.Math.Round(offset + multiplier * m_dPointerValue + m_iPointerWidth * 0.5);
                        int ptrLeft = x;
                        int ptrRight = x + m_iPointerWidth;
                        int barOut = 5 + m_iPointerWidth / 2;

                        m_canvas.SetBrushColor(this.PointerColor);
                        m_canvas.SetPenColor(Core.Globals.COLOR_TRANSPARENT);

                        if (m_bLeftAligned)
                        {
                            Point[] reqPtr = new Point[8];
                            reqPtr[0] = new Point(ptrLeft - barOut, rPointer.Top);
                            reqPtr[1] = new Point(ptrLeft - barOut, rPointer.Top + 1);
                            reqPtr[2] = new Point(ptrLeft, rPointer.Top + 1 + barOut);
                            reqPtr[3] = new Point(ptrLeft, rPointer.Bottom);
                            reqPtr[4] = new Point(ptrRight, rPointer.Bottom);
                            reqPtr[5] = new Point(ptrRight, rPointer.Top + 1 + barOut);
                            reqPtr[6] = new Point(ptrRight + barOut, rPointer.Top + 1);
                            reqPtr[7] = new Point(ptrRight + barOut, rPointer.Top);
                            m_canvas.Polygon(reqPtr);
                        }
                        else
                        {
                            Point[] reqPtr = new Point[8];
                            reqPtr[0] = new Point(ptrLeft - barOut, rPointer.Bottom);
                            reqPtr[1] = new Point(ptrLeft - barOut, rPointer.Bottom - 1);
                            reqPtr[2] = new Point(ptrLeft, rPointer.Bottom - 1 - barOut);
                            reqPtr[3] = new Point(ptrLeft, rPointer.Top);
                            reqPtr[4] = new Point(ptrRight, rPointer.Top);
                            reqPtr[5] = new Point(ptrRight, rPointer.Bottom - 1 - barOut);
                            reqPtr[6] = new Point(ptrRight + barOut, rPointer.Bottom - 1);
                            reqPtr[7] = new Point(ptrRight + barOut, rPointer.Bottom);
                            m_canvas.Polygon(reqPtr);
                        }
                    }
                }

                // Restores the pen, brush, text flags and clip saved above, and resets the pen
                // width to 1. This way, whatever is drawn next on the same Graphics is not clipped
                // to these bounds or drawn with these colours.
                m_canvas.SetPenColor(penBkLast);
                m_canvas.SetBrushColor(brushBkLast);
                m_canvas.SetPenWidth(1);
                m_canvas.SetTextFlags(txtBlkLast);
                m_canvas.GetSurface().Clip = regBkLast;
            }
        }
        #endregion

        /// <summary>
        /// Reads a symbol definition from an XML file
        /// </summary>
        /// <param name="reader">The XML reader</param>
        public override void ReadXml(XmlReader reader)
        {
            // A self-closing element returns at once, so none of its attributes are read and the
            // constructor defaults stay.
            if (reader.IsEmptyElement)
                return;

            // Move into the symbol entry
            reader.MoveToContent();

            // Read the base attributes
            ReadBaseAttr(reader);

            // Read the color attributes
            ReadColorAttr(reader);

            // Each attribute falls back to the current field value when it is missing, so absent
            // attributes keep the constructor defaults. Fields are set directly, bypassing the
            // property setters.
            m_bLeftAligned = Tools.ReadBoolAttrDef(reader, "leftaligned", this.m_bLeftAligned);

            // Unlike the other attributes, a missing showpointer falls back to false rather than
            // the current value. A definition without it hides the requested pointer even though
            // the constructor turns it on.
            m_bShowPointer = Tools.ReadBoolAttrDef(reader, "showpointer", false);
            m_colPointerReq = Tools.ReadColorAttrDef(reader, "pointer", this.m_colPointerReq);
            // The integer is cast to byte before the 1 to 10 clamp. In an unchecked context, 256
            // wraps to 0 and is then raised to 1.
            m_iPointerWidth = clamp(1, (byte)Tools.ReadIntAttrDef(reader, "pwidth", this.m_iPointerWidth), 10);

            m_colPointerCur = Tools.ReadColorAttrDef(reader, "curpointer", this.m_colPointerCur);
            m_iCurPointerWidth = clamp(1, (byte)Tools.ReadIntAttrDef(reader, "curpwidth", this.m_iCurPointerWidth), 10);
            m_bSnapCurPointer = Tools.ReadBoolAttrDef(reader, "snapcur", this.m_bSnapCurPointer);
            m_bCenterCurPtr = Tools.ReadBoolAttrDef(reader, "center", this.m_bCenterCurPtr);
            
            m_bShowAll = Tools.ReadBoolAttrDef(reader, "all", this.m_bShowAll);

            m_colCurr    = Tools.ReadColorAttrDef(reader, "curr", this.m_colCurr);
            m_colOdd   = Tools.ReadColorAttrDef(reader, "odd", this.m_colOdd);
            m_colEven  = Tools.ReadColorAttrDef(reader, "even", this.m_colEven);

            // Read child nodes
            ReadFontXml(reader);
        }

        /// <summary>
        /// WriteXml serialization method
        /// </summary>
        /// <param name="writer">The XML writer</param>
        public override void WriteXml(XmlWriter writer)
        {
            // The attribute names written here are the ones ReadXml looks for. Changing one side
            // without the other loses that setting when the definition is read back.
            writer.WriteStartElement("flapssym");

            // Write base attributes
            WriteBaseAttr(writer);

            // Write color attributes
            WriteColorAttr(writer);

            // Booleans are written through ConvertToInt and colours through ConvertToHex, each as
            // a single attribute string.
            writer.WriteAttributeString("leftaligned", Tools.ConvertToInt(this.m_bLeftAligned).ToString());

            writer.WriteAttributeString("showpointer", Tools.ConvertToInt(this.m_bShowPointer).ToString());
            writer.WriteAttributeString("pointer", Tools.ConvertToHex(this.m_colPointerReq));
            writer.WriteAttributeString("pwidth", this.m_iPointerWidth.ToString());

            writer.WriteAttributeString("curpointer", Tools.ConvertToHex(this.m_colPointerCur));
            writer.WriteAttributeString("curpwidth", this.m_iCurPointerWidth.ToString());
            writer.WriteAttributeString("snapcur", Tools.ConvertToInt(this.m_bSnapCurPointer).ToString());
            writer.WriteAttributeString("center", Tools.ConvertToInt(this.m_bCenterCurPtr).ToString());

            writer.WriteAttributeString("all", Tools.ConvertToInt(this.m_bShowAll).ToString());

            writer.WriteAttributeString("curr", Tools.ConvertToHex(this.m_colCurr));
            writer.WriteAttributeString("odd", Tools.ConvertToHex(this.m_colOdd));
            writer.WriteAttributeString("even", Tools.ConvertToHex(this.m_colEven));

            // Font content is written after every attribute, because XmlWriter requires an
            // element's attributes to come before any of its child content.
            WriteFontXml(writer);

            writer.WriteEndElement();
        }

        /// <summary>
        /// Fixed display text for the symbol, the same whatever its settings.
        /// </summary>
        public override string ToString()
        {
            return "Flaps";
        }

        #region Parent style helpers
        /// <summary>
        /// Checks if the symbol has a parent style and returns that style
        /// </summary>
        /// <returns>Parent style interface or null if the parent style is not set</returns>
        protected internal override GalveDex.Symbols.Base.Style GetParentStyle()
        {
            // Do not look for the parent style
            return null;
        }
        #endregion
    }
}
