/*
 * Draws a small icon in one of two shapes, chosen by m_bSc: a diagonal arrow with a corner stroke,
 * or an open circular arc with an L-shaped corner mark. Each shape is drawn twice, first with a 4
 * px pen in the canvas outline colour, then with a 2 px pen in the text colour, so an outline
 * shows around the thin strokes. Pen colour, width and clip are saved before drawing and restored
 * after it, and the symbol is saved as a "scvariosym" element.
 */
using System;
using System.Drawing;
using System.Drawing.Design;
using System.ComponentModel;
using System.Xml;
using GalveDex.Core;
using GalveDex.GUI.Editors.ColorEditor;
using GalveDex.Symbols.Base;
using GalveDex.XML.Structure.Base;

namespace GalveDex.Symbols
{
    [Serializable]
    public class SCVarioSym : NavSym
    {
        private bool m_bSc;

        /// <summary>
        /// Exposes TextColor under the name Line; the constructor hides TextColor and shows Line in
        /// its place.
        /// </summary>
        [SRCategory("Category_Color")]
        [Editor(typeof(CustomColorEditor), typeof(UITypeEditor))]
        [Browsable(true)]
        [DisplayName("Line")]
        public Color Line
        {
            get { return TextColor; }
            set { TextColor = value; }
        }

		public SCVarioSym(PageBase parentPage) : base(parentPage, true, 0, 0, 0x20, 0x11)
		{
            Device.BatterySymDefaults(this);
			MinimumSize = new Size(0x12, 0x12);

            visibleProperties.Remove("FontFlags");
            visibleProperties.Remove("TextColor");
            visibleProperties.Add("Line");

            m_bSc = false;
		}

        public override string ToString()
        {
            return "SC Vario";
        }

		/// <summary>
		/// Reads the style through ParentPage, so that page must be set before this is called.
		/// </summary>
		protected internal override Style GetParentStyle()
		{
            return ParentPage.SingleStyle;
		}

        public override void ReadXml(XmlReader reader)
        {
            reader.MoveToContent();
            ReadBaseAttr(reader);
            ReadColorAttr(reader);
            ReadFontXml(reader);
        }

        public override void WriteXml(XmlWriter writer)
        {
            writer.WriteStartElement("scvariosym");

            WriteBaseAttr(writer);
            WriteColorAttr(writer);
            WriteFontXml(writer);

            writer.WriteEndElement();
        }

        protected override void OnPaint(Graphics g)
        {
            m_canvas.SetSurface(g);
            m_canvas.Rectangle(Bounds);

            Color ppen = m_canvas.GetPenColor();
            float pwid = m_canvas.GetPenWidth();
            Rectangle pclip = m_canvas.GetSDLClipRectangle();

            Point center = new CRect(Bounds).CenterPoint();

            // The outline pass goes first; the text-colour pass drawn over it is narrower and
            // slightly shorter, so the outline edges stay visible.
            m_canvas.SetPenColor(m_canvas.GetOutlineColor());
            m_canvas.SetPenWidth(4);
            m_canvas.SetSDLClipRectangle(Bounds);

            if (m_bSc)
            {
                // Diagonal from the upper left to the lower right, with an L along the right and
                // bottom edges of the corner.
                m_canvas.MoveTo(center.X - 9, center.Y - 9);
                m_canvas.LineTo(center.X + 8, center.Y + 8);
                m_canvas.MoveTo(center.X + 8, center.Y - 1);
                m_canvas.LineTo(center.X + 8, center.Y + 8);
                m_canvas.LineTo(center.X + 9, center.Y + 8);
                m_canvas.LineTo(center.X - 1, center.Y + 8);

                m_canvas.SetPenColor(m_canvas.GetTextColor());
                m_canvas.SetPenWidth(2);
                m_canvas.MoveTo(center.X - 8, center.Y - 8);
                m_canvas.LineTo(center.X + 8, center.Y + 8);
                m_canvas.MoveTo(center.X + 8, center.Y);
                m_canvas.LineTo(center.X + 8, center.Y + 8);
                m_canvas.LineTo(center.X, center.Y + 8);
            }
            else
            {
                // Converts degrees to radians for Arc; the outline arc sweeps 335° (110° to 445°)
                // and the inner arc 330°, with the centre raised half a pixel.
                float f = (float)(Math.PI / 180);

                m_canvas.Arc(center.X, center.Y - 0.5f, 8, 110 * f, 445 * f);
                // Horizontal stroke at y+3 and vertical stroke at x+8 form the corner mark at the
                // lower right, outside the arc's gap.
                m_canvas.MoveTo(center.X + 2, center.Y + 3);
                m_canvas.LineTo(center.X + 9 + 1, center.Y + 3);
                m_canvas.MoveTo(center.X + 8, center.Y + 2);
                m_canvas.LineTo(center.X + 8, center.Y + 9 + 1);

                m_canvas.SetPenColor(m_canvas.GetTextColor());
                m_canvas.SetPenWidth(2);
                m_canvas.Arc(center.X, center.Y - 0.5f, 8, 110 * f, 440 * f);
                m_canvas.MoveTo(center.X + 3, center.Y + 3);
                m_canvas.LineTo(center.X + 8 + 1, center.Y + 3);
                m_canvas.MoveTo(center.X + 8, center.Y + 3);
                m_canvas.LineTo(center.X + 8, center.Y + 8 + 1);
            }

            m_canvas.SetPenColor(ppen);
            m_canvas.SetPenWidth(pwid);
            m_canvas.SetSDLClipRectangle(pclip);
        }        
	}					
}
