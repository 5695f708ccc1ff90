/*
 * Wrappers that expose a SeeFill's colours and pen width to a property grid. ZoomColor adds a zoom
 * value alongside the fill. AsSdvCustomFill lets only the fill colour be edited and derives the
 * border from it. Every property reads and writes the fill's fields directly, so the wrapper keeps
 * no copy of the colours.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;
using System.Drawing;
using System.Drawing.Design;

using GalveDex.Core.Converters;
using GalveDex.GUI.Drawing;
using GalveDex.GUI.Editors.ColorEditor;

namespace GalveDex.XML.Structure.Settings
{
    [Serializable,TypeConverter(typeof(ExpandableObjectConverter))]
    public class ZoomColor
    {
        public int zoom = 0;
        
        public SeeFill fill = new SeeFill();

	[DisplayName("Zoom [m]"),TypeConverter(typeof(SpinZoomConverter))]
        public int Zoom
        {
            get { return zoom; }
            set { zoom = value; }
        }

        [DisplayName("Fill"), Editor( typeof(CustomColorEditor), typeof(UITypeEditor) )]
        public Color BrushCol
        {
            get { return fill.m_brush; }
            set { fill.m_brush = value; }
        }

        [DisplayName("Border"),Editor( typeof(CustomColorEditor), typeof(UITypeEditor) )]
        public Color PenCol
        {
            get { return fill.m_pen; }
            set { fill.m_pen = value; }
        }

	[DisplayName("Width")]
        public uint PenWidth
        {
            get { return fill.m_penWidth; }
            // Width is clamped to the range 1 to 10, so 0 is stored as 1 and 25 as 10.
            set { fill.m_penWidth = Math.Min(Math.Max( value, 1 ), 10); }
        }

        public override string ToString() { return ""; }
    }

    [Serializable,TypeConverter(typeof(ExpandableObjectConverter))]
    public class AsSdvCustomFill
    {
        public SeeFill fill;
        public AsSdvCustomFill() { fill = new SeeFill(); }
        public AsSdvCustomFill(SeeFill initFill) { fill = initFill; }
        [DisplayName("Fill"),Editor( typeof(CustomColorEditor), typeof(UITypeEditor) )]
        public Color BrushColor
        {
            get { return fill.m_brush; }
            set 
            {
                fill.m_brush = value;
                // The border takes the fill colour with alpha forced to 255. A half-transparent
                // red fill therefore gives a fully opaque red border.
                fill.m_pen = Color.FromArgb( 255, value );
            }
        }
        /// <summary>
        /// There is no setter, so the border can only change through BrushColor.
        /// </summary>
        [DisplayName("Border")]
        public Color PenColor
        {
            get { return fill.m_pen; }
        }
	[DisplayName("Width")]
        public uint PenWidth
        {
            get { return fill.m_penWidth; }
            // Same clamp as ZoomColor: values below 1 become 1 and values above 10 become 10.
            set { fill.m_penWidth = Math.Min( Math.Max( value, 1 ), 10); }
        }
        public override string ToString() { return ""; }
    }
}
