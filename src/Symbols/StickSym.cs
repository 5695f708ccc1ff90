/*
 * Defines a stick position symbol: a grey rectangle with a dot placed by mapping a value into a
 * configurable X/Y range. Two source indices (0–6) and four range bounds are exposed as editable
 * properties, and each setter invalidates the symbol to trigger a repaint. ReadXml and WriteXml
 * store the indices as "x"/"y" and the bounds as "x0", "x1", "y0", "y1". OnPaint clamps the value
 * into the range and scales it linearly into the symbol bounds.
 */
namespace GalveDex.Symbols
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;
	using System.ComponentModel;

	using GUI.Drawing;

	using XML.Structure.Base;

	using Core;
	using Core.Interfaces;
	using Core.Enums;

	[Serializable]
	internal class StickSym : Base.NavSym
	{
		/// <summary>
		/// Left/Right hold the X range and Top/Bottom the Y range. These are value bounds, not
		/// pixels, and either end may be the larger.
		/// </summary>
		private CRect m_rcRange = new CRect();

		private byte m_iXsrc;
		[DisplayName( "X" )]
		[Category( "Source Index" )]
		public byte SourceX { get { return m_iXsrc; } set { m_iXsrc = Math.Min( value, (byte)6 ); Invalidate(); } }
		private byte m_iYsrc;
		[DisplayName( "Y" )]
		[Category( "Source Index" )]
		public byte SourceY { get { return m_iYsrc; } set { m_iYsrc = Math.Min( value, (byte)6 ); Invalidate(); } }

		[DisplayName( "Left" )]
		[Category( "Range Bounds" )]
		public int RangeLeft{ get { return m_rcRange.Left; } set { m_rcRange.Left = value; Invalidate(); } }
		[DisplayName( "Right" )]
		[Category( "Range Bounds" )]
		public int RangeRight{ get { return m_rcRange.Right; } set { m_rcRange.Right = value; Invalidate(); } }
		[DisplayName( "Top" )]
		[Category( "Range Bounds" )]
		public int RangeTop{ get { return m_rcRange.Top; } set { m_rcRange.Top = value; Invalidate(); } }
		[DisplayName( "Bottom" )]
		[Category( "Range Bounds" )]
		public int RangeBottom{ get { return m_rcRange.Bottom; } set { m_rcRange.Bottom = value; Invalidate(); } }

		public StickSym( PageBase page ) : base( page, false, 0, 0, 200, 200 )
		{
			visibleProperties.Clear();
			visibleProperties.AddRange( new string[]{"SourceX", "SourceY", "RangeLeft", "RangeRight", "RangeTop", "RangeBottom"} );

			// set default source
			m_iXsrc = 0;
			m_rcRange.Left =  -5000;
			m_rcRange.Right = 5000;
			m_iYsrc = 1;
			// Top is larger than Bottom, so increasing Y values map toward the top of the drawn
			// rectangle.
			m_rcRange.Top = 2000;
			m_rcRange.Bottom = -2000;

			MinimumSize = new System.Drawing.Size( 40, 40);
		}

		public override void ReadXml( System.Xml.XmlReader reader )
		{
			if( reader.IsEmptyElement )
				return;
			reader.MoveToContent();

			ReadBaseAttr( reader );

			// Missing attributes keep the current value. The int is narrowed to byte by a cast,
			// not clamped.
			m_iXsrc = (byte)Tools.ReadIntAttrDef( reader, "x", m_iXsrc );
			m_iYsrc = (byte)Tools.ReadIntAttrDef( reader, "y", m_iYsrc );
			m_rcRange.Left = Tools.ReadIntAttrDef( reader, "x0", m_rcRange.Left );
			m_rcRange.Right = Tools.ReadIntAttrDef( reader, "x1", m_rcRange.Right );
			m_rcRange.Top = Tools.ReadIntAttrDef( reader, "y0", m_rcRange.Top );
			m_rcRange.Bottom = Tools.ReadIntAttrDef( reader, "y1", m_rcRange.Bottom );
		}

		public override void WriteXml( System.Xml.XmlWriter writer )
		{
			writer.WriteStartElement( "sticksym" );

			WriteBaseAttr( writer );

			writer.WriteAttributeString( "x", m_iXsrc.ToString() );
			writer.WriteAttributeString( "y", m_iYsrc.ToString() );
			writer.WriteAttributeString( "x0", m_rcRange.Left.ToString() );
			writer.WriteAttributeString( "x1", m_rcRange.Right.ToString() );
			writer.WriteAttributeString( "y0", m_rcRange.Top.ToString() );
			writer.WriteAttributeString( "y1", m_rcRange.Bottom.ToString()  );

			writer.WriteEndElement();
		}

		protected internal override Base.Style GetParentStyle()
		{
			return null;
		}

		public override string ToString()
		{
			return "Stick";
		}

		/// <summary>
		/// Arguments are ordered min, value, max, and the result is min when val &lt; min and max
		/// when val &gt; max.
		/// </summary>
		private int clamp( int min, int val, int max )
		{
			if( val < min ) return min;
			else if( val > max ) return max; 
			else return val;
		}

		protected override void OnPaint( Graphics g )
		{
			m_canvas.SetSurface( g );

			CRect rcSym = new CRect( Bounds );
			rcSym.InflateRect( -5, -5 );

			// bounding rectangle
			m_canvas.SetPenColor( Globals.COLOR_WHITE );
			m_canvas.SetBrushColor( Globals.COLOR_LIGHTGRAY );
			m_canvas.Rectangle( rcSym.ToRectangle() );

			// Min/Max make the clamp work whichever bound is larger. The clamped input here is the
			// constant 0.
			int x = clamp( Math.Min( m_rcRange.Left, m_rcRange.Right ), 0, Math.Max( m_rcRange.Left, m_rcRange.Right ) );
			int y = clamp( Math.Min( m_rcRange.Top, m_rcRange.Bottom ), 0, Math.Max( m_rcRange.Top, m_rcRange.Bottom ) );

			// stick pos dot
			m_canvas.SetPenColor( Globals.COLOR_BLACK );
			m_canvas.SetBrushColor( Globals.COLOR_DARKGRAY );
			// Linear map from range to pixels. With the defaults, x = 0 gives Left + (5000 ×
			// width) / 10000, the horizontal centre, and y = 0 gives Top + (−2000 × height) /
			// −4000, the vertical centre. The dot has a radius of 5.
			m_canvas.Circle( (int)(rcSym.Left + (double)((x - m_rcRange.Left) * (rcSym.Right - rcSym.Left)) / (double)(m_rcRange.Right - m_rcRange.Left)),
				(int)(rcSym.Top + (double)((y - m_rcRange.Top) * (rcSym.Bottom - rcSym.Top)) / (double)(m_rcRange.Bottom - m_rcRange.Top)), 5 );
		}
	}
}
