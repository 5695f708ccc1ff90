/*
 * Draws a vertical moving-scale tape instrument. The scale scrolls so a reference value, or else
 * the pointer value, sits at the vertical centre. Coloured arc bands, major and minor ticks, a
 * pink trend bar, a value counter and up to two bug markers are drawn on top of it. The
 * designer-visible properties and the constructor set up the fields and the shared m_canvas state.
 * OnPaint then draws everything through m_canvas in a fixed back-to-front order, saving the canvas
 * state first and restoring it at the end. Derived classes set the protected fields and can
 * override PaintBlock to reserve a strip at the top or bottom of the tape.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

using GalveDex.Core;
using GalveDex.Core.Attributes;
using GalveDex.Core.Enums;
using GalveDex.XML;
using GalveDex.XML.Structure.Base;
using GalveDex.XML.Visitors.Base;
using GalveDex.GUI.Drawing;
using GalveDex.Core.Interfaces;

namespace GalveDex.Symbols.Base
{
    /// <summary>
    /// Abstract tape symbol. Every vertical position in OnPaint comes from the same linear map,
    /// pixel = trans * value + ref, where trans is -height / m_dRange and ref is chosen so the
    /// reference value lands on the centre line.
    /// </summary>
    [Serializable]
    public abstract class TapeBaseSym : NavSym
    {
        /// <summary>
        /// Font used only for the value counter, flat or rolling; its size, style and colour are
        /// exposed through the Counter Font properties.
        /// </summary>
        protected SeeFont m_counterFont = new SeeFont();

        /// <summary>
        /// Value span shown over the full tape height; OnPaint divides the height by it to get
        /// pixels per unit.
        /// </summary>
        protected double m_dRange = 30;
	    protected double m_dTickMajor = 10;
	    protected double m_dTickMinor = 5;
	    /// <summary>
	    /// Value pinned to the centre line; when it is INVALID_NEEDLE_VALUE, OnPaint centres
	    /// m_dPointerValue instead.
	    /// </summary>
	    protected double m_dRefValue = INVALID_NEEDLE_VALUE;
	    /// <summary>
	    /// Current value shown in the counter; INVALID_NEEDLE_VALUE suppresses the flat counter's
	    /// box and triangle.
	    /// </summary>
	    protected double m_dPointerValue = 10;
	    /// <summary>
	    /// Values of the filled bug arrow (m_dBugValue) and the open target chevron (m_dBug2Value);
	    /// each is skipped when equal to INVALID_NEEDLE_VALUE.
	    /// </summary>
	    protected double m_dBugValue = 100;
	    protected double m_dBug2Value = 200;
        /// <summary>
        /// Trend in value units; a non-zero value draws a pink bar of height * trend / range pixels
        /// from the centre, positive upwards.
        /// </summary>
        protected double m_dTrendVector = 15;
	    protected bool m_bLeftAligned;
	    protected bool m_bRoundCorners;
        /// <summary>
        /// When false, OnPaint narrows the tape by the trend column width and draws a divider line,
        /// so the trend bar gets its own column instead of overlapping the scale.
        /// </summary>
        protected bool m_bTrendOverlay;
        /// <summary>
        /// Fill colour of the pointer triangle and of the fade lines over the rolling digit wheel.
        /// </summary>
        protected Color m_clrTextBrush;
        /// <summary>
        /// Selects counter formatting and which decimal place rolls: evt1Decimal, evtIntegral or
        /// evtIntegral10.
        /// </summary>
        protected eValueType m_eValueType;

        /// <summary>
        /// m_arc holds TAPESYMARCS_MAX slots, but only the first m_nArcs are painted. Entry 0's
        /// m_dMin also acts as the lowest value that gets a tick label or a lower wheel digit, even
        /// when m_nArcs is 0.
        /// </summary>
        protected const int TAPESYMARCS_MAX = 6;
        protected STapeSymArcs[]	m_arc;				// ARC definition array
        protected int				m_nArcs;			// Number of ARCs defined
        /// <summary>
        /// Recomputed on each paint as half the width of "-" in the tape font.
        /// </summary>
        protected int				m_iTrendWidth;		// Column width for trend vector
        protected bool				m_bCounterFlat;		// Flat counter box instead of rolling digits

        /// <summary>
        /// Corner radius in pixels for the tape, the counter boxes and the wheel box, and a
        /// horizontal inset for the large digit box.
        /// </summary>
        protected const int TAPE_ROUND = 8;

        #region properties

        [Browsable(true)]
        [SRCategory("Category_Layout")]
        [TypeConverter(typeof(Core.Converters.YesNoConverter))]
        [SRDisplayName("DisplayName_LeftAligned")]
        public bool LeftAligned
        {
            get
            {
                return m_bLeftAligned;
            }
            set
            {
                SetProperty("LeftAligned", ref m_bLeftAligned, value);
            }
        }

        [Browsable(true)]
        [TypeConverter(typeof(Core.Converters.YesNoConverter))]
        [DisplayName("Rounded corners")]
        [SRCategory("Category_Layout")]
        public bool RoundCorners
        {
            get
            {
                return m_bRoundCorners;
            }
            set
            {
                SetProperty("RoundCorners", ref m_bRoundCorners, value);
            }
        }

        [DisplayName("Style")]
        [Category("Counter Font")]
        [Browsable(true)]
        public FontFlags CounterFlags
        {
            get
            {
                return m_counterFont.FontFlags;
            }
            set
            {
                SetProperty("CounterFlags", ref m_counterFont.fflags, value);
            }
        }

        [Category("Counter Font")]
        [Editor(typeof(GUI.Editors.ColorEditor.CustomColorEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [Browsable(true)]
        [DisplayName("Color")]
        public Color CounterColor
        {
            get
            {
                return m_counterFont.Color;
            }
            set
            {
                SetProperty("CounterColor", ref m_counterFont.colorFont, value);
            }
        }

        [Browsable(true)]
        [Category("Counter Font")]
        [TypeConverter(typeof(Core.Converters.FontSizeConverter))]
        [DisplayName("Size")]
        public int CounterSize
        {
            get
            {
                return m_counterFont.FontSize;
            }
            set
            {
                // Sizes below 7 are dropped silently, so the property keeps its previous value and
                // no exception is raised.
                if (value < 7)
                    return;
                SetProperty("CounterSize", ref m_counterFont.fontSize, value);
            }
        }
        #endregion

        /// <summary>
        /// Starts from a 100 x 200 box. It hides the style properties because GetParentStyle
        /// returns null, then zeroes the scale values and sets the canvas text and brush defaults
        /// that the counter font copies.
        /// </summary>
        public TapeBaseSym(PageBase parentPage) :
            base(parentPage, false, 0, 0, 100, 200)
        {
            // Every assignment below runs after this call, so any value it gave these fields is
            // replaced.
            Device.TapeBaseSymDefaults(this);

            visibleProperties.AddRange(new string[] { "FontSize", "LeftAligned", "RoundCorners", "CounterFlags", "CounterColor", "CounterSize" });
            visibleProperties.Remove("UseParentStyle");
            visibleProperties.Remove("CurrentStyle");

            // The field initializers are overridden here. Range and ticks start at 0, so a derived
            // class or the device defaults must set them before the tape can lay out a scale.
            m_dRange = 0;
            m_dTickMajor = 0;
            m_dTickMinor = 0;
            m_dRefValue = INVALID_NEEDLE_VALUE;
            m_dPointerValue = 0;
            m_dBugValue = 0;
            m_dBug2Value = 0;
            m_eValueType = eValueType.evtIntegral;
            m_bLeftAligned = false;
            m_bRoundCorners = true;
            m_bTrendOverlay = true;
            m_iTrendWidth = 0;
            m_bCounterFlat = false;
            m_nArcs = 0;
            // Allocates all TAPESYMARCS_MAX slots up front; m_nArcs, not the array length, decides
            // how many arcs are painted.
            m_arc = new STapeSymArcs[TAPESYMARCS_MAX];
            m_canvas.SetTextFlags(FontFlags.FF_NORMAL);
            m_canvas.SetTextAlign(TextAlign.TA_RIGHT | TextAlign.TA_BASELINE);
            FontSize = 15;
            m_canvas.SetTextColor(Color.White);
            m_canvas.SetBrushColor(Color.FromArgb(128, Color.Black));
            m_canvas.SetPenColor(Color.White);
            m_clrTextBrush = Color.Black;
            // The counter font is derived from the canvas state set just above, at 1.74 times its
            // text size and with its flags and colour, so these three lines must stay after the
            // SetText calls and the FontSize assignment.
            m_counterFont.FontSize = (int)(m_canvas.GetTextSize() * 1.74f);
            m_counterFont.FontFlags = m_canvas.GetTextFlags();
            m_counterFont.Color = m_canvas.GetTextColor();
        }

        /// <summary>
        /// Returns no parent style, which pairs with removing UseParentStyle and CurrentStyle from
        /// the visible properties in the constructor.
        /// </summary>
        protected internal override Style GetParentStyle()
        {
            return null;
        }
        
        /// <summary>
        /// Paints in layers: optional top and bottom blocks, the tape outline, the trend bar, the
        /// arcs, the major labels, the minor ticks, the counter with its pointer triangle, then the
        /// bugs. Every canvas setting it changes is captured first and put back at the end, because
        /// m_canvas is shared state.
        /// </summary>
        protected override void OnPaint(Graphics g)
        {
            m_canvas.SetSurface(g);

            // Save DC state
            Color clrBrush = m_canvas.GetBrushColor();
            Color clrPen = m_canvas.GetPenColor();
            int nPenStyleWidth = (int)m_canvas.GetPenWidth();
            TextAlign nTextAlign = m_canvas.GetTextAlign();
            FontFlags nSvTextFlags = m_canvas.GetTextFlags();
            Color clrBkEd = m_canvas.GetTextColor();
            Font oldFnt = m_canvas.GetFont();
            Rectangle oldRect = m_canvas.GetSDLClipRectangle();

            int k = 0, iValX2, iVStat;

            //  Set up parameters
            int iMinus = m_canvas.GetTextExtent("M").Height * 5 / 4;
            CRect rect = new CRect(Bounds);

            ++iMinus;

            //  Check if we need to draw the top/bottom blocks or
            //  if they will overlap with the viewable area
            if (Bounds.Height > iMinus * 3)
            {
                // PaintBlock returns true only if it drew a block; only then is the clip rectangle
                // shortened, so the scale is not drawn under it.
                if (PaintBlock(true, iMinus))
                    rect.Top += iMinus;

                if (PaintBlock(false, iMinus))
                    rect.Bottom -= iMinus;
            }
            --iMinus;

            //  Apply text flags to text extent for tape
            m_canvas.SetSDLClipRectangle(rect.ToRectangle());
            m_canvas.SetTextFlags(nSvTextFlags &
                        ~(FontFlags.FF_BOLD | FontFlags.FF_ITALIC));

            // The scale is laid out on the full bounds, not the shortened rect; the blocks only
            // clip it.
            CRect rcTape = new CRect(Left, Top, Right, Bottom);

            //  Calculate scaling factor pixels to Point values
            double m_dTrans = -rcTape.Height / m_dRange;

            double dRelRef;

            //	Find pixel offset of reference value
            int reference = (rcTape.Top + rcTape.Bottom) >> 1;
            double m_dRef = reference;

            //  Create triangle points
            Point[] pntTriangle = new Point[3];

            //	Clear ARC rect
            CRect rcArc = new CRect();

            //  Work out trend adjust
            m_iTrendWidth = m_canvas.GetTextExtent("-").Width / 2;

            //	Determine ARC reference
            double refValue = ((m_dRefValue == INVALID_NEEDLE_VALUE) ? m_dPointerValue : m_dRefValue);
            // Shifts the offset so the reference value maps to the centre. With centre 100, trans
            // -6.67 and reference 120, the offset becomes 900, and the value 123 then lands at
            // pixel 80.
            if (refValue != INVALID_NEEDLE_VALUE)
                m_dRef -= m_dTrans * refValue;

            // Outline and fill of the whole tape, using the brush and pen set by the constructor
            // or by a derived class.
            if (m_bRoundCorners)
                m_canvas.RoundRect(rcTape.ToRectangle(), TAPE_ROUND);
            else
                m_canvas.Rectangle(rcTape.ToRectangle());

            // With a separate trend column, the scale rect loses m_iTrendWidth on the aligned side
            // and a one-pixel divider is drawn there.
            if (!m_bTrendOverlay)
            {
                if (m_bLeftAligned)
                {
                    rcTape.Left += m_iTrendWidth;
                    m_canvas.MoveTo(rcTape.Left - 1, rcTape.Top);
                    m_canvas.LineTo(rcTape.Left - 1, rcTape.Bottom);
                }
                else
                {
                    rcTape.Right -= m_iTrendWidth;
                    m_canvas.MoveTo(rcTape.Right, rcTape.Top);
                    m_canvas.LineTo(rcTape.Right, rcTape.Bottom);
                }
            }

            //	Work out where to put padded '--'
            string sTemp = "––";
            Size szMinus = m_canvas.GetTextExtent(sTemp);
            szMinus.Width -= m_canvas.GetTextExtent(" ").Width / 2;

            // Width of "--" sets the arc column width and the pointer triangle depth further down.
            Size szMinusNumber = m_canvas.GetTextExtent("--");
            szMinusNumber.Width -= m_canvas.GetTextExtent(" ").Width / 2;

            //	Calculate trend rect
            if (m_dTrendVector != 0)
            {
                m_canvas.SetBrushColor(Globals.COLOR_PINK);
                CRect rcPinkTrend = new CRect();

                if (m_bLeftAligned)
                {
                    rcPinkTrend.Left = Left + 1;
                    rcPinkTrend.Right = rcPinkTrend.Left + m_iTrendWidth - 1;
                }
                else
                {
                    rcPinkTrend.Left = Right - m_iTrendWidth + 1;
                    rcPinkTrend.Right = rcPinkTrend.Left + m_iTrendWidth - 1;
                }

                // The bar grows from the centre by height * trend / range pixels, for example
                // 200 * 3 / 30 = 20 px: up for a positive trend, stopping at the top edge, and down
                // for a negative one, stopping at the bottom edge.
                if (m_dTrendVector > 0)
                {
                    rcPinkTrend.Bottom = (rcTape.Top + rcTape.Bottom >> 1) + 1;
                    rcPinkTrend.Top = Math.Max(rcTape.Top, rcPinkTrend.Bottom - 1 - (int)(rcTape.Height * m_dTrendVector / m_dRange));
                }
                else
                {
                    rcPinkTrend.Top = Bounds.Top + Bounds.Bottom >> 1;
                    rcPinkTrend.Bottom = Math.Min(Bounds.Bottom, rcPinkTrend.Top + 1 - (int)(Bounds.Height * m_dTrendVector / m_dRange));
                }
                // Widens the bar one pixel outward before filling; the brush is reset right after
                // so later fills keep the original colour.
                rcPinkTrend.Left -= 1;
                m_canvas.Rectangle(rcPinkTrend.ToRectangle());
                m_canvas.SetBrushColor(clrBrush);
            }

            //	ARC setup
            if (m_bLeftAligned)
            {
                rcArc.Left = rcTape.Left;
                rcArc.Right = rcTape.Left + szMinusNumber.Width - 2;
            }
            else
            {
                rcArc.Left = rcTape.Right - szMinusNumber.Width + 2;
                rcArc.Right = rcTape.Right;
            }

            //	Paint defined ARCs
            for (int i = 0; i < m_nArcs; i++)
            {
                // The larger value gives the smaller y because trans is negative, so m_dMax sets
                // the top. The result is clamped one pixel inside the tape, and empty or off-scale
                // arcs are skipped.
                rcArc.Top = (int)Math.Round(m_dTrans * m_arc[i].m_dMax + m_dRef);
                rcArc.Bottom = (int)Math.Round(m_dTrans * m_arc[i].m_dMin + m_dRef);
                //  Now make sure arc will only paint within clip rectangle
                rcArc.Top = Math.Max(rcArc.Top, rcTape.Top + 1);
                rcArc.Bottom = Math.Min(rcArc.Bottom, rcTape.Bottom - 1);

                int nTmpVal = 0;
                if (rcArc.Top < rcArc.Bottom)
                {
                    // Overlay arcs are drawn only half the "--" width deep so labels stay
                    // readable. The saved edge is put back afterwards because rcArc is reused by
                    // the next arc.
                    if (m_arc[i].m_bOverlay)
                    {
                        //	Draw so arc exludes value area
                        if (m_bLeftAligned)
                        {
                            nTmpVal = rcArc.Right;
                            rcArc.Right = rcTape.Left + (szMinusNumber.Width >> 1);
                        }
                        else
                        {
                            nTmpVal = rcArc.Left;
                            rcArc.Left = rcTape.Right - (szMinusNumber.Width >> 1);
                        }
                    }
                    m_canvas.FillSolidRect(rcArc.ToRectangle(), m_arc[i].m_color);
                    if (m_arc[i].m_bOverlay)
                    {
                        if (m_bLeftAligned)
                            rcArc.Right = nTmpVal;
                        else
                            rcArc.Left = nTmpVal;
                    }
                }
            }

            m_canvas.SetTextAlign((m_bLeftAligned ? TextAlign.TA_LEFT : TextAlign.TA_RIGHT) |
                                    TextAlign.TA_BASELINE);
            FontFlags csvTextFlags = m_canvas.GetTextFlags();

            // Labels are drawn one pixel inside the tape top and bottom.
            rcTape.InflateRect(0, -1);
            // Value at the bottom edge, rounded up to the next multiple of the major step. For
            // example, with bottom 200, offset 900 and trans -6.67 the edge value is 105, so
            // labels start at 110.
            dRelRef = (Bounds.Bottom - m_dRef) / m_dTrans;
            dRelRef = m_dTickMajor * Math.Ceiling(dRelRef / m_dTickMajor);

            do
            {
                // Baseline of this label, one pixel above its exact position. Values below the
                // first arc entry's minimum are stepped over without drawing.
                k = (int)Math.Round(m_dTrans * dRelRef + m_dRef) - 1;

                if ((int)Math.Round(dRelRef) >= m_arc[0].m_dMin)
                {
                    //  Draw '–' to left or right
                    if (m_bLeftAligned)
                        m_canvas.ExtTextOut(rcTape.Left, k, true, m_canvas.GetSDLClipRectangle(), sTemp);

                    //	Outline text
                    m_canvas.SetTextFlags((csvTextFlags &
                                ~FontFlags.FF_OUTLINE) |
                                FontFlags.FF_OUTLINE2);
                    string temp = (dRelRef < 0 ? -dRelRef : dRelRef).ToString();
                    if (m_eValueType != eValueType.evtIntegral10)
                    {
                        if (m_bLeftAligned)
                            m_canvas.ExtTextOut(rcTape.Left + szMinus.Width, k, true, m_canvas.GetSDLClipRectangle(), temp);
                        else
                            m_canvas.ExtTextOut(rcTape.Right - szMinus.Width, k, true, m_canvas.GetSDLClipRectangle(), temp);
                    }
                    else
                    {
                        // In this mode the label is split before its last three characters, and
                        // those are drawn 0.9 times smaller. For example, 1500 becomes "1" and
                        // "500". Labels shorter than three characters are drawn whole in the
                        // smaller font.
                        int split = Math.Max(temp.Length - 3, 0);
                        string st1 = temp.Substring(0, split);
                        string st2 = temp.Substring(split);
                        if (m_bLeftAligned)
                        {
                            int shift = m_canvas.GetTextExtent(st1).Width * 2 / 3;
                            m_canvas.ExtTextOut(rcTape.Left + szMinus.Width, k, true, m_canvas.GetSDLClipRectangle(), st1);
                            m_canvas.SetFont(new Font(LXFontLoader.pfc.Families[0], (int)(m_canvas.GetTextSize() * 0.9), GraphicsUnit.Pixel));
                            m_canvas.ExtTextOut(rcTape.Left + szMinus.Width + shift, k, true, m_canvas.GetSDLClipRectangle(), st2);
                            m_canvas.SetFont(oldFnt);
                        }
                        else
                        {
                            m_canvas.SetFont(new Font(LXFontLoader.pfc.Families[0], (int)(m_canvas.GetTextSize() * 0.9), GraphicsUnit.Pixel));
                            int shift = m_canvas.GetTextExtent(st2).Width * 2 / 3;
                            m_canvas.ExtTextOut(rcTape.Right - szMinus.Width, k, true, m_canvas.GetSDLClipRectangle(), st2);
                            m_canvas.SetFont(oldFnt);
                            m_canvas.ExtTextOut(rcTape.Right - szMinus.Width - shift, k, true, m_canvas.GetSDLClipRectangle(), st1);
                        }
                    }

                    // Restores the flags so the right-hand tick mark is drawn without the label
                    // outline.
                    m_canvas.SetTextFlags(csvTextFlags);

                    //  Draw '–' to left or right
                    if (!m_bLeftAligned)
                        m_canvas.ExtTextOut(rcTape.Right, k, true, m_canvas.GetSDLClipRectangle(), sTemp);
                }
                // The loop stops after the first label that lies within one major step in pixels
                // of the top, so no label above the top edge is attempted. A major step of 0 would
                // leave this loop with no end.
                dRelRef += m_dTickMajor;
            } while (k > Bounds.Top - m_dTickMajor * m_dTrans);

            //  Step through secondaries
            dRelRef = (rcTape.Bottom - m_dRef) / m_dTrans;
            dRelRef = m_dTickMinor * Math.Ceiling(dRelRef / m_dTickMinor);
            do
            {
                k = (int)Math.Round(m_dTrans * dRelRef + m_dRef) - 1;

                // Uses the same floor as the labels, so minor ticks below the first arc entry's
                // minimum are skipped.
                if (Math.Round(dRelRef) >= m_arc[0].m_dMin)
                {
                    //  Draw '–' to left or right
                    if (m_bLeftAligned)
                        m_canvas.ExtTextOut(rcTape.Left - 1, k, true, m_canvas.GetSDLClipRectangle(), "--");
                    else
                        m_canvas.ExtTextOut(rcTape.Right, k, true, m_canvas.GetSDLClipRectangle(), "--");
                }
                dRelRef += m_dTickMinor;
            } while (k > rcTape.Top);


            //	Reset TextFlags
            m_canvas.SetTextFlags(nSvTextFlags);


            // Half the "--" width is both the triangle depth and, before the counter limits it,
            // the triangle half-height.
            int nValX2 = szMinusNumber.Width >> 1;
            iValX2 = nValX2;

            //  Work out x coords of triangle corners
            if (m_bLeftAligned)
            {
                pntTriangle[0].X = rcTape.Left + nValX2 + 2;
                pntTriangle[0].Y = reference;
                pntTriangle[1].X = rcTape.Left + 2;
                pntTriangle[1].Y = reference;
                pntTriangle[2].X = rcTape.Left + nValX2 + 2;
                pntTriangle[2].Y = reference;
            }
            else
            {
                pntTriangle[0].X = rcTape.Right - nValX2 - 2;
                pntTriangle[0].Y = reference;
                pntTriangle[1].X = rcTape.Right - 3;
                pntTriangle[1].Y = reference;
                pntTriangle[2].X = rcTape.Right - nValX2 - 2;
                pntTriangle[2].Y = reference;
            }

            //  Draw inner triangle
            m_canvas.SetBrushColor(m_clrTextBrush);
            m_canvas.SetPenColor(Color.Transparent);

            CRect rcCounter = new CRect();

            // Flat mode draws one box holding the whole value, tracking the pointer's pixel
            // position instead of staying on the centre line.
            if (m_bCounterFlat)
            {
                m_canvas.SetTextColor(m_counterFont.Color);
                m_canvas.SetTextFlags(m_counterFont.FontFlags);
                m_canvas.SetFont(new Font(LXFontLoader.pfc.Families[0], m_counterFont.fontSize, GraphicsUnit.Pixel));

                if (m_dPointerValue != INVALID_NEEDLE_VALUE)
                {
                    string stringvar;
                    // One-decimal text uses en-GB so the separator is a dot. Other types round by
                    // adding 0.5 and truncating, so 123.5 becomes "124".
                    if (m_eValueType == eValueType.evt1Decimal)
                        stringvar = m_dPointerValue.ToString("0.0", CultureInfo.GetCultureInfo("en-GB"));
                    else
                        stringvar = ((int)(m_dPointerValue + .5)).ToString();
                    // Non-negative values get a leading space that takes the place a minus sign
                    // would occupy.
                    if (!stringvar.StartsWith("-"))
                        stringvar = " " + stringvar;
                    int iVal;
                    // Pointer y is clamped to the bounds. Because the pointer is also the
                    // reference when m_dRefValue is invalid, it is usually the centre line.
                    iVal = Math.Max(Bounds.Top, (int)(m_dTrans * m_dPointerValue + m_dRef));
                    iVal = Math.Min(iVal, Bounds.Bottom - 1);
                    // Box half-height is 0.6 of the font height, and the box spans from the
                    // triangle base to 8 pixels short of the far side.
                    iVStat = m_canvas.GetFont().Height * 6 / 10;
                    if (m_bLeftAligned)
                        rcCounter.SetRect(pntTriangle[0].X, iVal - iVStat, Bounds.Right - 8 + 1, iVal + iVStat + 1);
                    else
                        rcCounter.SetRect(Bounds.Left + 8, iVal - iVStat, pntTriangle[0].X + 1, iVal + iVStat + 1);

                    // If the box fits the bounds, it is slid inward so it touches neither the top
                    // nor the bottom edge.
                    if (rcCounter.Height <= Bounds.Height)
                    {
                        if (rcCounter.Top > Bounds.Top)
                        {
                            if (rcCounter.Bottom >= Bounds.Bottom)
                                rcCounter.OffsetRect(0, Bounds.Bottom - 1 - rcCounter.Bottom);
                        }
                        else
                            rcCounter.OffsetRect(0, Bounds.Top + 1 - rcCounter.Top);
                    }

                    // The box centre, after any slide, becomes the text baseline and the triangle
                    // tip height.
                    iVal = rcCounter.CenterPoint().Y;

                    m_canvas.SetPenColor(Globals.COLOR_TRANSPARENT);
                    m_canvas.SetBrushColor(Globals.COLOR_BLACK);
                    m_canvas.RoundRect(rcCounter.ToRectangle(), TAPE_ROUND);

                    // Text is inset 3 pixels and anchored to the side of the box away from the
                    // triangle.
                    rcCounter.InflateRect(-3, 0);
                    if (m_bLeftAligned)
                    {
                        m_canvas.SetTextAlign(TextAlign.TA_RIGHT | TextAlign.TA_BASELINE);
                        m_canvas.ExtTextOut(rcCounter.Right, iVal, true, rcCounter.ToRectangle(), stringvar);
                    }
                    else
                    {
                        m_canvas.SetTextAlign(TextAlign.TA_BASELINE);
                        m_canvas.ExtTextOut(rcCounter.Left, iVal, true, rcCounter.ToRectangle(), stringvar);
                    }

                    // The triangle half-height is capped at the box height minus 16.
                    iValX2 = Math.Min(iValX2, (rcCounter.Height - 8 - 8));

                    pntTriangle[0].Y = iVal - iValX2;
                    pntTriangle[1].Y = iVal;
                    pntTriangle[2].Y = iVal + iValX2;
                    m_canvas.SetBrushColor(m_clrTextBrush);
                    m_canvas.SetPenColor(Globals.COLOR_TRANSPARENT);
                    m_canvas.Polygon(pntTriangle);

                    m_canvas.SetPenColor(clrPen);
                    m_canvas.MoveTo(pntTriangle[0].X, pntTriangle[0].Y);
                    m_canvas.LineTo(pntTriangle[1].X, pntTriangle[1].Y);
                    m_canvas.LineTo(pntTriangle[2].X, pntTriangle[2].Y);
                }
            }
            else	//	m_bCounterFlat = false
            {
                //	Stop black value box degenerating
                nValX2 = m_bLeftAligned ? (rcTape.Right - 1 - TAPE_ROUND) : pntTriangle[0].X;

                //	Draw value box
                double scaledValue = 0;
                // Scale the pointer so the first decimal of scaledValue is the rolling digit:
                // tenths for evt1Decimal, units for evtIntegral, tens for evtIntegral10. For
                // example, evtIntegral with 123.4 gives scaledValue 12.34, spc 3.4 and ipc 3. The
                // wheel then shows 4, 3 and 2, and the big digits show "12".
                switch (m_eValueType)
                {
                    case eValueType.evt1Decimal:
                        scaledValue = m_dPointerValue;
                        break;
                    case eValueType.evtIntegral:
                        scaledValue = m_dPointerValue / 10;
                        break;
                    case eValueType.evtIntegral10:
                        scaledValue = m_dPointerValue / 100;
                        break;
                }

                m_canvas.SetTextAlign(TextAlign.TA_RIGHT | TextAlign.TA_BASELINE);
                m_canvas.SetTextColor(m_counterFont.Color);
                m_canvas.SetTextFlags(m_counterFont.FontFlags);

                Font largeFont = new Font(LXFontLoader.pfc.Families[0], m_counterFont.FontSize, GraphicsUnit.Pixel);
                // Only a value type whose underlying value is 0 gets a wheel font 0.9 times the
                // large font; all other types use the large font for both.
                Font smallFont = m_eValueType == 0 ? new Font(LXFontLoader.pfc.Families[0], (int)(largeFont.Size * 0.9), GraphicsUnit.Pixel) : largeFont;

                m_canvas.SetFont(smallFont);
                // Half the width of "4" and 1.25 times its height, measured in each font, give the
                // digit metrics used for box sizes and offsets.
                Size szText = m_canvas.GetTextExtent("4");
                szText.Width /= 2;
                szText.Height = szText.Height * 5 / 4;

                m_canvas.SetFont(largeFont);
                Size szLargeText = m_canvas.GetTextExtent("4");
                szLargeText.Width /= 2;
                szLargeText.Height = szLargeText.Height * 5 / 4;

                string smax;

                //  Draw value box
                smax = "";
                // spc is the rolling digit with its fraction (0 to under 10) and ipc is it
                // rounded. The digit pitch is 0.75 of the large text height, and the wheel box is
                // two pitches tall.
                double spc = (scaledValue - (int)scaledValue) * 10;
                int ipc = (int)Math.Round(spc);
                Size spcExtent = new Size(szLargeText.Width + 2, (int)(szLargeText.Height * 0.75));
                rcCounter.Left = nValX2 - (szText.Width + 4);
                rcCounter.Right = nValX2;
                rcCounter.Top = reference - spcExtent.Height;
                rcCounter.Bottom = reference + spcExtent.Height;
                // evtIntegral10 wheel entries carry a trailing "0", so the box is widened by
                // another half digit.
                if (m_eValueType == eValueType.evtIntegral10)
                    rcCounter.Left -= szText.Width;

                rcCounter.Right += 1;
                // Right is widened by one pixel only while the box is drawn. On right-aligned
                // tapes the corner radius is capped so the corners leave room for the triangle's
                // height.
                if (m_bLeftAligned)
                {
                    m_canvas.RoundRect(rcCounter.ToRectangle(), TAPE_ROUND);
                }
                else
                {
                    // calculated val height
                    iValX2 = Math.Min(iValX2, rcCounter.Height / 2);
                    m_canvas.RoundRect(rcCounter.ToRectangle(), Math.Min(TAPE_ROUND, (rcCounter.Height - iValX2 - iValX2) / 2));
                }

                rcCounter.Right -= 1;
                rcCounter.Top += 2;
                rcCounter.Bottom -= 2;

                // One pitch tall band centred on the centre line, left clear by the fade below.
                int iTop = reference - spcExtent.Height / 2;
                int iBtm = iTop + spcExtent.Height;

                m_canvas.SetFont(smallFont);

                // Each of the three digits is placed at reference - (digit - spc) * pitch. With
                // spc 3.4, digit 4 sits 0.6 pitch above the centre, 3 sits 0.4 below and 2 sits
                // 1.4 below, so the wheel scrolls smoothly as the value changes.
                int temp;
                temp = ipc + 1;
                if (m_eValueType == eValueType.evtIntegral10)
                    smax = string.Format("{0}0", temp % 10);
                else
                    smax = string.Format("{0}", temp % 10);

                m_canvas.ExtTextOut((nValX2 - 1), reference - (int)((temp - spc) * spcExtent.Height), true, rcCounter.ToRectangle(), smax);

                temp = ipc;
                if (m_eValueType == eValueType.evtIntegral10)
                    smax = string.Format("{0}0", temp % 10);
                else
                    smax = string.Format("{0}", temp % 10);

                m_canvas.ExtTextOut((nValX2 - 1), reference - (int)((temp - spc) * spcExtent.Height), true, rcCounter.ToRectangle(), smax);

                temp = ipc - 1;
                // The digit below is skipped when the pointer is within one unit of the first arc
                // entry's minimum, so the wheel shows nothing under the scale floor.
                if (m_arc[0].m_dMin <= (Math.Round(m_dPointerValue) - 1))
                {
                    if (m_eValueType == eValueType.evtIntegral10)
                        smax = string.Format("{0}0", temp % 10);
                    else
                        smax = string.Format("{0}", temp % 10);

                    m_canvas.ExtTextOut((nValX2 - 1), reference - (int)((temp - spc) * spcExtent.Height), true, rcCounter.ToRectangle(), smax);
                }

                m_canvas.SetFont(smallFont);

                Graphics g2 = m_canvas.GetSurface();

                double opacity, opacityStep;
                // Lines of the triangle colour are drawn outward from the clear band with alpha
                // rising by 255 / (pitch / 2) per line, fading the wheel digits towards its top
                // and bottom edges.
                opacityStep = 255d / (spcExtent.Height / 2);
                Color clr = m_clrTextBrush;
                byte red, green, blue;
                red = clr.R; green = clr.G; blue = clr.B;
                rcCounter.Right -= 1;
                rcCounter.Right -= 2;
                rcCounter.Left += 2;

                opacity = 0;
                for (k = iTop; k >= rcCounter.Top; --k)
                    g2.DrawLine(new Pen(Color.FromArgb((byte)(opacity += opacityStep), red, green, blue)), rcCounter.Left, k, rcCounter.Right, k);

                opacity = 0;
                for (k = iBtm; k < rcCounter.Bottom; ++k)
                    g2.DrawLine(new Pen(Color.FromArgb((byte)(opacity += opacityStep), red, green, blue)), rcCounter.Left, k, rcCounter.Right, k);

                //  Draw digits
                nValX2 = rcCounter.Left;

                // "####" gives an empty string for 0, so values under one wheel step show no large
                // digits; for evt1Decimal that leaves just ".".
                if (m_eValueType == eValueType.evt1Decimal)
                    smax = string.Format("{0:####}.", (int)scaledValue);
                else
                    smax = string.Format("{0:####}", (int)scaledValue);


                // Large digit box spans from the triangle base (left aligned) or the rounded tape
                // edge to the wheel, one large text height tall.
                rcCounter.Left = m_bLeftAligned ? pntTriangle[0].X : (rcTape.Left + TAPE_ROUND);
                rcCounter.Right = nValX2;
                rcCounter.Top = reference - (szLargeText.Height >> 1);
                rcCounter.Bottom = reference + (szLargeText.Height >> 1);

                if (m_bLeftAligned)
                {
                    iValX2 = Math.Min(iValX2, rcCounter.Height / 2);
                    sbyte nVal = (sbyte)Math.Min(TAPE_ROUND, (rcCounter.Height - iValX2 - iValX2) / 2);
                    m_canvas.RoundRect(rcCounter.ToRectangle(), nVal, 0, nVal, 0);
                }
                else
                {
                    m_canvas.RoundRect(rcCounter.ToRectangle(), TAPE_ROUND, 0, TAPE_ROUND, 0);
                }
                rcCounter.Top += 2;
                rcCounter.Bottom -= 2;
                rcCounter.Left += 2;

                // For evtIntegral10 the last large digit is drawn in the small font next to the
                // wheel, and the rest in the large font half a digit further left. For example,
                // 1234 gives "12", with "2" small beside the "30" wheel entry and "1" large.
                if (m_eValueType != eValueType.evtIntegral10)
                {
                    m_canvas.SetFont(largeFont);
                    m_canvas.ExtTextOut(nValX2, reference, true, rcCounter.ToRectangle(), smax);
                }
                else if (smax.Length > 0)
                {
                    m_canvas.SetFont(smallFont);
                    m_canvas.ExtTextOut(nValX2, reference, true, rcCounter.ToRectangle(), smax.Substring(smax.Length - 1, 1));
                    m_canvas.SetFont(largeFont);
                    m_canvas.ExtTextOut(nValX2 - szText.Width, reference, true, rcCounter.ToRectangle(), smax.Substring(0, smax.Length - 1));
                }

                // The triangle opens to ±iValX2 around the centre line and is filled, then its two
                // sides are stroked with the saved pen colour.
                pntTriangle[0].Y -= iValX2;
                pntTriangle[2].Y += iValX2;

                m_canvas.SetBrushColor(m_clrTextBrush);
                m_canvas.SetPenColor(Globals.COLOR_TRANSPARENT);
                m_canvas.Polygon(pntTriangle);

                m_canvas.SetPenColor(clrPen);
                m_canvas.MoveTo(pntTriangle[0].X, pntTriangle[0].Y);
                m_canvas.LineTo(pntTriangle[1].X, pntTriangle[1].Y);
                m_canvas.LineTo(pntTriangle[2].X, pntTriangle[2].Y);
            }

            // Font and flags are reset before the bugs because both counter branches changed them.
            m_canvas.SetFont(oldFnt);
            m_canvas.SetTextFlags(nSvTextFlags);

            //  Set Bug value
            if (m_dBugValue != INVALID_NEEDLE_VALUE)
            {
                Point[] pntArrow = new Point[7];
                //  Set up pen style and colour
                m_canvas.SetPenColor(clrPen);
                m_canvas.SetBrushColor(Globals.COLOR_BUG);

                // The clip is reset to the scale rect, so bugs are hidden under any top or bottom
                // block.
                m_canvas.SetSDLClipRectangle(rect.ToRectangle());

                //  Plot bug arrow
                int val = (int)Math.Round(m_dTrans * m_dBugValue + m_dRef);

                if (m_bLeftAligned)
                {
                    nValX2 = rcTape.Left;
                    k = nValX2 + 7;
                    iValX2 = nValX2 + 2;
                }
                else
                {
                    nValX2 = rcTape.Right;
                    k = nValX2 - 7;
                    iValX2 = nValX2 - 2;
                }
                //  7 points of bug arrow
                pntArrow[0].X = k;
                pntArrow[0].Y = val - 8;
                pntArrow[1].X = nValX2;
                pntArrow[1].Y = val - 8;
                pntArrow[2].X = nValX2;
                pntArrow[2].Y = val + 8;
                pntArrow[3].X = k;
                pntArrow[3].Y = val + 8;
                pntArrow[4].X = k;
                pntArrow[4].Y = val + 5;
                pntArrow[5].X = iValX2;
                pntArrow[5].Y = val;
                pntArrow[6].X = k;
                pntArrow[6].Y = val - 5;

                m_canvas.Polygon(pntArrow);
            }

            //	Paint second Bug (Target)
            if (m_dBug2Value != INVALID_NEEDLE_VALUE)
            {
                m_canvas.SetSDLClipRectangle(rect.ToRectangle());
                int val = (int)Math.Round(m_dTrans * m_dBug2Value + m_dRef);

                // The target chevron reaches 25 pixels either side of its value, so it is skipped
                // only when wholly outside the tape.
                if ((val + 25 <= Top) ||
                    (val - 25 >= Bottom))	//	totally out of range
                { }	//	Do nothing
                else
                {
                    // The chevron is an open five-point polyline: vertical stems 8 pixels in from
                    // the edge, meeting at a point on the edge at the target value.
                    iValX2 = 8; // iValX2 stores depth of arrow body end
                    if (m_bLeftAligned)
                    {
                        nValX2 = rcTape.Left + 2;
                        k = nValX2 + iValX2;
                    }
                    else
                    {
                        nValX2 = rcTape.Right - 1;
                        k = nValX2 - iValX2;
                    }

                    Point[] targPnts = new Point[5];
                    targPnts[0].X = k;
                    targPnts[0].Y = val - 25;
                    targPnts[1].X = k;
                    targPnts[1].Y = val - iValX2;
                    targPnts[2].X = nValX2;
                    targPnts[2].Y = val;
                    targPnts[3].X = k;
                    targPnts[3].Y = val + iValX2;
                    targPnts[4].X = k;
                    targPnts[4].Y = val + 25;

                    m_canvas.SetPenWidth(2);
                    m_canvas.SetPenColor(Globals.COLOR_BUG);

                    // Each segment is clipped by hand. A start at or below the bottom drops the
                    // segment, a start above the top is moved to Top + 1, and the end is clamped
                    // to Bottom - 1; an end at or above the top moves the pen without drawing.
                    for (int i = 0; i < 4; ++i)
                    {
                        if (targPnts[i].Y <= Top)
                            m_canvas.MoveTo(targPnts[i].X, Top + 1);
                        else if (targPnts[i].Y < Bottom)
                            m_canvas.MoveTo(targPnts[i].X, targPnts[i].Y);
                        else
                            continue;
                        if (targPnts[i + 1].Y >= Bottom)
                            m_canvas.LineTo(targPnts[i + 1].X, Bottom - 1);
                        else if (targPnts[i + 1].Y > Top)
                            m_canvas.LineTo(targPnts[i + 1].X, targPnts[i + 1].Y);
                    }
                }
            }

            // Puts back every canvas setting saved at the start, clip rectangle included, so later
            // symbols see the state this one found.
            m_canvas.SetFont(oldFnt);
            m_canvas.SetTextFlags(nSvTextFlags);
            m_canvas.SetTextAlign(nTextAlign);
            m_canvas.SetTextColor(clrBkEd);
            m_canvas.SetBrushColor(clrBrush);
            m_canvas.SetPenColor(clrPen);
            m_canvas.SetPenWidth(nPenStyleWidth);
            m_canvas.SetSDLClipRectangle(oldRect);
        }

        /// <summary>
        /// Hook for derived tapes to draw a block of the given height at the top (top true) or
        /// bottom edge. Returning true makes OnPaint shorten the scale clip by that height. This
        /// base version draws nothing and returns false.
        /// </summary>
        protected virtual bool PaintBlock(bool top, int height)
        {
            return false;
        }
    }
}
