/*
 * Holds a pen's color, width and dash style, edits them in a property grid as an expandable
 * object, and pushes them onto a CCanvas in Select. Each property setter stores its value and then
 * raises OnProperyChanged, so listeners hear about every edit made through the properties.
 * WriteXML and LoadXML use the same short attribute names c, w and p, so a pen written by one can
 * be read back by the other.
 */
using System;
using System.Drawing;
using System.Drawing.Design;
using System.ComponentModel;
using System.Xml;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using GalveDex.Core;
using GalveDex.GUI.Editors.ColorEditor;

namespace GalveDex.GUI.Drawing
{
    [TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
    [Serializable()]
    [RefreshProperties(RefreshProperties.All)]
    public class CSeePen
    {
        /// <summary>
        /// Parameterless callback type for OnProperyChanged; listeners receive no arguments and
        /// must read the properties themselves to see what changed.
        /// </summary>
        public delegate void VoidEvent();

        public event VoidEvent OnProperyChanged;
        
        /// <summary>
        /// Starts as a solid pen of width 1 in Globals.COLOR_BLACK.
        /// </summary>
        public CSeePen()
        {
            m_colorPen = Globals.COLOR_BLACK;
            m_widthPen = 1;
            m_stylePen = ePenStyle.Solid;
        }

		//-----------------------------------------------------
        // CUSTOM
        //-----------------------------------------------------
        [DisplayName("Color")]
        [Editor(typeof(CustomColorEditor), typeof(UITypeEditor))]
        public Color Color
        {
            get { return m_colorPen; }
            set { m_colorPen = value; if (OnProperyChanged != null) OnProperyChanged(); }
        }

        [DisplayName("Width")]
        public int Width
        {
            get { return m_widthPen; }
            // Clamps to the range 0 through 12, so 20 stores 12 and -3 stores 0; the event fires
            // even when the stored value does not change.
            set { m_widthPen = Math.Max(0, Math.Min(value, 12)); if (OnProperyChanged != null) OnProperyChanged(); }
        }
        
        [DisplayName("Style")]
        public ePenStyle Style
        {
            get { return m_stylePen; }
            set { m_stylePen = value; if (OnProperyChanged != null) OnProperyChanged(); }
        }

        /// <summary>
        /// Copies color, width and pattern onto the canvas in that order; a null canvas is skipped
        /// without error.
        /// </summary>
        public void Select(ref CCanvas dc)
        {
            if (dc != null)
            {
                dc.SetPenColor(m_colorPen);
                dc.SetPenWidth(m_widthPen);
                dc.SetPattern(m_stylePen);
            }
        }
        
        public void WriteXML(XmlWriter writer)
        {
            writer.WriteAttributeString("c", Tools.ConvertToHex(m_colorPen));
            writer.WriteAttributeString("w", m_widthPen.ToString());
            // The style is written as its integer enum value, not its name.
            writer.WriteAttributeString("p", ((int)m_stylePen).ToString());
        }

        /// <summary>
        /// Each read passes the field's current value as the fallback argument, and the fields are
        /// assigned directly, so loading does not raise OnProperyChanged.
        /// </summary>
        public void LoadXML(XmlReader reader)
        {
            m_colorPen = Tools.ReadColorAttrDef(reader, "c", m_colorPen);
            m_widthPen = Tools.ReadIntAttrDef(reader, "w", m_widthPen);
            m_stylePen = Tools.ReadEnumAttrDef<ePenStyle>(reader, "p", m_stylePen);
        }

        /// <summary>
        /// Builds a summary such as FF0000; 2; Dashed for opaque red of width 2. The alpha byte is
        /// prefixed only when it is not 255, and Solid or any style not listed in the switch adds
        /// no style text.
        /// </summary>
        public override string ToString()
        {
            string s = "";
            if (m_colorPen.A != 255)
                s += m_colorPen.A.ToString("X2");
            s += m_colorPen.R.ToString("X2");
            s += m_colorPen.G.ToString("X2");
            s += m_colorPen.B.ToString("X2");
            s = s + "; " + m_widthPen;
            switch (m_stylePen)
            {
                case ePenStyle.Dashed: s += "; Dashed"; break;
                case ePenStyle.Dotted: s += "; Dotted"; break;
                case ePenStyle.DashDot: s += "; Dash-Dot"; break;
                case ePenStyle.LongDash: s += "; Long Dash"; break;
                case ePenStyle.WhiteDashed: s += "; White Dashed"; break;
                case ePenStyle.BlackDashed: s += "; Black Dashed"; break;
            }
            return s;
        }

        //-----------------------------------------------------
        // Private
        //-----------------------------------------------------
        private Color m_colorPen;
        private int m_widthPen;
        private ePenStyle m_stylePen;
    }
}
