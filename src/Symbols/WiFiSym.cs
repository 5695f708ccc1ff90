/*
 * Draws four nested arcs over a background rectangle; the innermost arc is a wedge. Bars numbered
 * below the fixed signalStrengh of 4 are filled light blue and the rest light gray.
 * GetPointOnCircle supplies the arc points, and OnPaint saves and restores the canvas brush and
 * pen around its drawing. Only base and color attributes are stored, in a wifisym element; the bar
 * colors are set in the constructor and are not stored.
 */
using System;
using System.Drawing;
using System.Xml;
using System.Collections.Generic;
using GalveDex.Core.TagReaderExtension;
using GalveDex.Symbols.Base;
using GalveDex.XML.Structure.Base;
using GalveDex.Core;

namespace GalveDex.Symbols
{
    [Serializable]
    class WiFiSym : NavSym
    {
        private Color m_colorEmptyBar;
        private Color m_colorFilledBar;

        public WiFiSym(PageBase parentPage)
            : base(parentPage, true, 0, 0, 32, 17)
        {
            Device.GpsSymDefaults(this);

            MinimumSize = new Size(12, 9);

            visibleProperties.Remove("TextColor");
            visibleProperties.Remove("FontFlags");
            visibleProperties.Remove("BorderColor");

            m_colorEmptyBar = Globals.COLOR_LIGHTGRAY;
            m_colorFilledBar = Globals.COLOR_LIGHTBLUE;
        }

        /// <summary>
        /// Angles follow screen coordinates, where Y grows downward, so 225 to 315 degrees lie
        /// above the centre. Results are truncated, not rounded: radius 12 around (16, 15) at 225
        /// degrees gives (7.5, 6.5), which becomes (7, 6).
        /// </summary>
        Point GetPointOnCircle(double radius, double angleInDegrees, Point ptCenter)
        {
            // Convert from degrees to radians via multiplication by PI/180        
            const double DEG2RAD = 0.017453292519943295;
            var radians = angleInDegrees * DEG2RAD;
            return new Point()
            {
                X = (int)((radius * Math.Cos(radians)) + ptCenter.X),
                Y = (int)((radius * Math.Sin(radians)) + ptCenter.Y)
            };
        }


        protected override void OnPaint(Graphics g)
        {
            // Fixed at 4, so bars 1 to 3 are filled and bar 4, the outermost, stays empty.
            int signalStrengh = 4;
            m_canvas.SetSurface(g);
            Color brushColor = m_canvas.GetBrushColor();
            Color penColor = m_canvas.GetPenColor();
            m_canvas.SetPenColor(Globals.COLOR_TRANSPARENT);
            
            // Fills the bounds with the current brush; the pen was made transparent just above, so
            // no edge line shows.
            m_canvas.Rectangle(Bounds);
            int startAngle = 225;
            int endAngle = 315;
            // 90 slots: an outer arc at 226, 228, … 314 degrees gives 45 points, and the inner arc
            // on the way back gives 45 more. The innermost wedge uses the centre plus 45 points.
            Point[] frPoints = new Point[endAngle - startAngle];
            double diag = (Bounds.Width / 2) * 1.4142;           // 1.4142 is the square root of 2
            int excess = Bounds.Height - 5;
            // The outer radius is the smaller of half-width × √2 and height − 5. The default 32×17
            // gives min(22.6, 12) = 12, so otherRadius is 1 and doubleRadius is (12 − 3) >> 2 = 2.
            int outerRadius = (diag < excess) ? (int)diag : excess;
            int otherRadius = outerRadius / 9;
            int doubleRadius = (outerRadius - (3 * otherRadius)) >> 2;
            Point Pt = new Point();
            Pt.X = (Bounds.Left + Bounds.Right) >> 1;
            // Pushes the centre below the middle by about half the outer radius so the arcs fit in
            // the box: top 0, bottom 17 and radius 12 give Y = 30 >> 1 = 15.
            Pt.Y = ((Bounds.Top + Bounds.Bottom + (outerRadius + 1)) >> 1);
            // Each pass draws a band from the outer radius inward by doubleRadius, and the loop
            // then steps in by otherRadius as a gap. With the defaults the bands are 12–10, 9–7
            // and 6–4, and the wedge has radius 3.
            for (int j = 4; j > 0; j--, outerRadius -= otherRadius)
            {                
                if (j < signalStrengh)
                    m_canvas.SetBrushColor(m_colorFilledBar);
                else
                    m_canvas.SetBrushColor(m_colorEmptyBar);
                int n = 0;
                // The innermost bar starts at the centre and gets no inner arc, which makes it a
                // wedge instead of a band.
                if (j == 1)
                    frPoints[n++] = Pt;
                
                for (int i = startAngle + 1; i < endAngle; i += 2, n++)
                {
                    frPoints[n] = GetPointOnCircle(outerRadius, i, Pt);
                }
                if (j != 1)
                {
                    outerRadius -= doubleRadius;
                    for (int i = endAngle - 1; i > startAngle; i -= 2, n++)
                    {
                        frPoints[n] = GetPointOnCircle(outerRadius, i, Pt);
                    }
                }
                // Copies only the n points filled in this pass, since the wedge uses fewer than
                // the buffer holds.
                Point[] points = new Point[n];
                Array.Copy(frPoints, points, n);
                m_canvas.Polygon(points);
                }

            m_canvas.SetBrushColor(brushColor);
            m_canvas.SetPenColor(penColor);

            }
        #region XmlConfigurable Members

        /// <summary>
        /// Reads base and color attributes only; the bar colors always come from the constructor.
        /// </summary>
        public override void ReadXml(XmlReader reader)
        {
            reader.MoveToContent();

            ReadBaseAttr(reader);
            ReadColorAttr(reader);

        }

        public override void WriteXml(XmlWriter writer)
        {
            writer.WriteStartElement("wifisym");

            WriteBaseAttr(writer);
            WriteColorAttr(writer);

            writer.WriteEndElement();
        }
        #endregion

        protected internal override Style GetParentStyle()
        {
            // Uses the parent page's single style as this symbol's parent style.
            return ParentPage.SingleStyle;
        }

        public override string ToString()
        {
            return "WiFi indicator";
        }
    }
}
