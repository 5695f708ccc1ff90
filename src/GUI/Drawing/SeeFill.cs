/*
 * Holds a fill color and an outline color, plus an outline width and style, and shows them in a
 * property grid as an expandable object with color editors. Both constructors start at width 1 and
 * Solid style, and the parameterless one makes both colors transparent. Select copies the brush
 * color, pen color and width onto a CCanvas.
 */
using System;
using System.Drawing;
using System.Drawing.Design;
using System.ComponentModel;
using GalveDex.GUI.Editors.ColorEditor;

namespace GalveDex.GUI.Drawing
{
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [Serializable()]
    public class SeeFill
    {
        public Color m_brush;
        [Editor(typeof(CustomColorEditor), typeof(UITypeEditor))]
        public Color Brush
        {
            get { return m_brush; }
            set { m_brush = value; }
        }

        public Color m_pen;
        [Editor(typeof(CustomColorEditor), typeof(UITypeEditor))]
        public Color Pen
        {
            get { return m_pen; }
            set { m_pen = value; }
        }

        public uint m_penWidth;
        [DisplayName("Pen Width")]
        public uint PenWidth
        {
            get { return m_penWidth; }
            // Clamps to the range 1 through 10, so 0 stores 1 and 15 stores 10.
            set { m_penWidth = Math.Min(Math.Max(value, 1), 10); }
        }

        public ePenStyle m_penStyle;
        [DisplayName("Pen Style")]
        public ePenStyle PenStyle
        {
            get { return m_penStyle; }
            set { m_penStyle = value; }
        }

        public SeeFill()
        {
            m_pen = Color.Transparent;
            m_brush = Color.Transparent;
            m_penWidth = 1;
            m_penStyle = ePenStyle.Solid;
        }

        public SeeFill(Color pen, Color brush)
        {
            m_pen = pen;
            m_brush = brush;
            m_penWidth = 1;
            m_penStyle = ePenStyle.Solid;
        }

        /// <summary>
        /// The canvas must not be null, because dc is used directly with no null check here.
        /// </summary>
        public void Select(CCanvas dc)
        {
            dc.SetBrushColor(m_brush);
            dc.SetPenColor(m_pen);
            dc.SetPenWidth(m_penWidth);
        }

        /// <summary>
        /// Uses one color for both outline and fill, so the border cannot be told apart from the
        /// fill.
        /// </summary>
        public void SetColor(Color clr) { m_pen = clr; m_brush = clr; }

        /// <summary>
        /// Assigns the width directly, so it is not clamped the way the PenWidth setter clamps it.
        /// </summary>
        public void Init(Color clrb, Color clrp, uint w, ePenStyle ps)
        {
            m_brush = clrb;
            m_pen = clrp;
            m_penWidth = w;
            m_penStyle = ps;
        }

        /// <summary>
        /// Single-color form that passes the same color as both brush and pen.
        /// </summary>
        public void Init(Color clr, uint w, ePenStyle ps)
        {
            Init(clr,clr,w,ps);
        }

        public override string ToString()
        {
            string s = "";
            return s;
        }
    }
}
