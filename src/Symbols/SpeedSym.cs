/*
 * Defines an airspeed tape symbol with coloured speed arcs and two optional readout boxes above
 * and below the tape. The five arc speeds set in the constructor are turned into arc entries by
 * SetArcRanges, and ReadXml calls it again after loading. OnPaint picks the readout colour, sets
 * two fixed bug values and then hands off to the base tape painting. The base class calls
 * PaintBlock for each box. Each box shows a fixed sample value from GetBoxValue. ReadXml and
 * WriteXml save the box choices, rounding, alignment and counter font but not the arc speeds, so
 * those always keep their constructor values.
 */
namespace GalveDex.Symbols
{
	using System;
	using System.Drawing;
	using System.ComponentModel;

	using XML.Structure.Base;

	using Core;
	using Core.Enums;
	using Core.Interfaces;
	using GUI.Drawing;

	[Serializable]
	public class SpeedSym : Base.TapeBaseSym
	{
		/// <summary>
		/// Arc boundary speeds, in the same units as the tape range and pointer value; SetArcRanges
		/// reads them in ascending order from stall to the upper limit.
		/// </summary>
		private int m_iVs0;
		private int m_iVs1;
		private int m_iVfe;
		private int m_iVa;
		private int m_iVne;

		private SpdTapeBlock m_topBox;
		[DisplayName( "Top Value" )]
		[Category( "Boxes" )]
		public SpdTapeBlock TopValue { get { return m_topBox; } set { m_topBox = value; Invalidate(); } }

		private SpdTapeBlock	m_botBox;
		[DisplayName( "Bottom Value" )]
		[Category( "Boxes" )]
		public SpdTapeBlock BotValue { get { return m_botBox; } set { m_botBox = value; Invalidate(); } }

		/// <summary>
		/// Registers the two box properties as visible, then sets the tape defaults and arc speeds.
		/// SetArcRanges must run after the five speeds are assigned.
		/// </summary>
		public SpeedSym( PageBase parentPage ) : base( parentPage )
		{
			visibleProperties.AddRange( new string[]{"TopValue", "BotValue"} );

			// set the default state
			m_dRange = 100;
			m_dTickMajor = 10;
			m_dTickMinor = 5;
			m_dPointerValue = 150;
			m_eValueType = Base.eValueType.evtIntegral;
			m_bTrendOverlay = false;

			// arc values
			m_iVs0 = 40;   
			m_iVs1 = 50;   
			m_iVfe = 120;  
			m_iVa = 150;
			m_iVne = 200;
			LeftAligned = true;
			SetArcRanges();

			m_topBox = SpdTapeBlock.None;
			m_botBox = SpdTapeBlock.TAS;
		}

		/// <summary>
		/// Fills m_arc from index 0 and sets m_nArcs to the count written, which is 6 when Vfe &lt;
		/// Va and 5 otherwise, so m_arc must hold at least six entries. With the defaults the arcs
		/// are red 0–40, white 40–120, overlaid green 50–120, green 120–150, yellow 150–200 and red
		/// 200–1000.
		/// </summary>
		public void SetArcRanges()
		{
			int j = 0;

			m_arc[j].m_dMin = 0;
			m_arc[j].m_dMax = m_iVs0;
			m_arc[j].m_color = Color.Red;
			j++;

			m_arc[j].m_dMin = m_iVs0;
			m_arc[j].m_dMax = m_iVfe;
			m_arc[j].m_color = Color.White;
			j++;

			// When Vfe < Va, green is split into an overlay part alongside the white arc and a
			// normal part up to Va. Otherwise a single overlay green arc runs from Vs1 to Va.
			if( m_iVfe < m_iVa )
			{
				m_arc[j].m_dMin = m_iVs1;
				m_arc[j].m_dMax = m_iVfe;
				m_arc[j].m_color = Color.Green;
				m_arc[j].m_bOverlay = true;
				j++;

				m_arc[j].m_dMin = m_iVfe;
				m_arc[j].m_dMax = m_iVa;
				m_arc[j].m_color = Color.Green;
				j++;
			}
			else
			{
				m_arc[j].m_dMin = m_iVs1;
				m_arc[j].m_dMax = m_iVa;
				m_arc[j].m_color = Color.Green;
				m_arc[j].m_bOverlay = true;
				j++;
			}

			m_arc[j].m_dMin = m_iVa;
			m_arc[j].m_dMax = m_iVne;
			m_arc[j].m_color = Color.Yellow;
			j++;

			m_arc[j].m_dMin = m_iVne;
			m_arc[j].m_dMax = 1000;
			m_arc[j].m_color = Color.Red;
			j++;

			m_nArcs = j;
		}
		
		protected override void OnPaint( Graphics g )
		{
			// set read-out color
			if( m_dPointerValue >= m_iVne )
				m_clrTextBrush = Globals.COLOR_RED;
			else
				m_clrTextBrush = Globals.COLOR_BLACK;

			// Bug values are set before every paint, so the preview always shows the same bugs.
			m_dBugValue		= 161;
			m_dBug2Value	= 122;

			base.OnPaint( g );
		}

		/// <summary>
		/// Draws one box at the top or bottom of the symbol and returns false without drawing when
		/// that box is None. The top box covers height pixels down from the top edge, and the
		/// bottom box covers height pixels up from the bottom edge.
		/// </summary>
		protected override bool PaintBlock( bool top, int height )
		{
			SpdTapeBlock val;
			double	dVal;
			if( top )
			{
				val = m_topBox;
				dVal = GetBoxValue( val );
			}
			else
			{
				val = m_botBox;
				dVal = GetBoxValue( val );
			}

			Color clrOld = m_canvas.GetTextColor();

			string sVal0 = "";
			string sVal1 = "";

			switch( top ? m_topBox : m_botBox )
			{
			case SpdTapeBlock.TAS:	
				sVal0 = "TAS";
				sVal1 = Units.SpeedToStr( dVal, eUnitStyle.eusShort, UnitsSpeed.Kph, 0, true );
				break;
			case SpdTapeBlock.GS:	
				sVal0 = "GS";
				sVal1 = Units.SpeedToStr( dVal, eUnitStyle.eusShort, UnitsSpeed.Kph, 0, true );
				break;
			case SpdTapeBlock.OAT:	
				sVal0 = "OAT";
				// Shows one decimal place by scaling by ten and then inserting a point before the
				// last digit. 24.8 gives 248 and then "248☚", and inserting at index 2 gives
				// "24.8☚". Length - 2 works only because the suffix is one character.
				sVal1 = ((int)(dVal * 10)).ToString() + "☚";
				sVal1 = sVal1.Insert( sVal1.Length - 2, "." );
				break;
			case SpdTapeBlock.None:	
			default:
				return false;
			}

			// Round corners option
			int innerRound, outerRound;
			CRect rc = new CRect( Bounds );
			if( top )
			{
				// Only the top box's first corner pair and the bottom box's second corner pair get
				// the radius of 8.
				innerRound = m_bRoundCorners ? 8 : 0;
				outerRound = 0;
				rc.Bottom = rc.Top + height;
			}else{
				innerRound = 0;
				outerRound = m_bRoundCorners ? 8 : 0;
				rc.Top = rc.Bottom - height;
			}

			m_canvas.RoundRectVGrad( rc.ToRectangle(), (sbyte)innerRound, (sbyte)innerRound, (sbyte)outerRound, (sbyte)outerRound,
			   Color.FromArgb(143, Globals.COLOR_BLACK), Color.FromArgb( 207, Globals.COLOR_BLACK ), null );

			// Vertical midpoint, computed as the sum shifted right by one, and used as the text
			// baseline for both label and value.
			int midY = (rc.Top + rc.Bottom) >> 1;
			if( sVal0.Length == 0 )
			{
				m_canvas.SetTextAlign( TextAlign.TA_CENTER | TextAlign.TA_BASELINE );
				int midX = (rc.Left + rc.Right) >> 1;
				m_canvas.ExtTextOut( midX, midY, true, rc.ToRectangle(), sVal1 );
			}
			else
			{
				m_canvas.SetTextAlign( TextAlign.TA_BASELINE );

				// smaller font for the label
				Font oldSet = m_canvas.GetFont();

				// get smaller font temporarily
				m_canvas.SetFont( CCanvas.GetFont( (int)(m_canvas.GetTextSize() * 0.75f) ) );
				m_canvas.ExtTextOut( rc.Left + 3, midY, true, rc.ToRectangle(), sVal0 );
				m_canvas.SetFont( oldSet );

				// paint the value
				m_canvas.SetTextAlign( TextAlign.TA_RIGHT| TextAlign.TA_BASELINE );
				m_canvas.ExtTextOut( rc.Right - 3, midY, true, rc.ToRectangle(), sVal1 );
			}

			// restore old color
			m_canvas.SetTextColor( clrOld );
			return true;
		}

		private double GetBoxValue( SpdTapeBlock val )
		{
			switch( val )
			{
			// in meters/second for tas/gs
			case SpdTapeBlock.TAS:
				// 0.2777777777 is 1/3.6, so 149 gives about 41.4 m/s and 145 gives about 40.3.
				return 149 * 0.2777777777;
			case SpdTapeBlock.GS:
				return 145 * 0.2777777777;
			case SpdTapeBlock.OAT:
				return 24.8;
			case SpdTapeBlock.None:
			default:
				break;
			}

			return Globals.NODATA;
		}

		/// <summary>
		/// An empty element returns at once, so every field keeps its current value. Every
		/// attribute is optional. Most fall back to the current field value, but a missing
		/// "leftaligned" resets alignment to false.
		/// </summary>
		public override void ReadXml( System.Xml.XmlReader reader )
		{
			if( reader.IsEmptyElement )
				return;
			reader.MoveToContent();

			ReadBaseAttr( reader );
			ReadColorAttr( reader );

			// optional attrs
			m_bLeftAligned = Tools.ReadBoolAttrDef( reader, "leftaligned", false );
			m_bRoundCorners = Tools.ReadBoolAttrDef( reader, "rounded", m_bRoundCorners );
			m_counterFont.FontSize = Tools.ReadIntAttrDef( reader, "cfsize", (int)(m_canvas.GetTextSize() * 1.74f) );
			m_counterFont.FontFlags = Tools.ReadEnumAttrDef<FontFlags>( reader, "cfflags", m_canvas.GetTextFlags() );
			m_counterFont.Color = Tools.ReadColorAttrDef( reader, "cfcolor", m_canvas.GetTextColor() );

			m_topBox = Tools.ReadEnumAttrDef<SpdTapeBlock>( reader, "topbox", m_topBox );
			m_botBox = Tools.ReadEnumAttrDef<SpdTapeBlock>( reader, "botbox", m_botBox );

			ReadFontXml( reader );

			// Rebuilds the arcs so that m_arc and m_nArcs match the arc speeds after loading.
			SetArcRanges();
		}

		public override void WriteXml( System.Xml.XmlWriter writer )
		{
			writer.WriteStartElement( "speedsym" );
			WriteBaseAttr( writer );
			WriteColorAttr( writer );
			// Written only when true, since ReadXml treats a missing attribute as false.
			if( m_bLeftAligned )
				writer.WriteAttributeString( "leftaligned", Tools.ConvertToInt( LeftAligned ).ToString() );
			writer.WriteAttributeString( "rounded", Tools.ConvertToInt( m_bRoundCorners ).ToString() );
			writer.WriteAttributeString( "cfsize", m_counterFont.FontSize.ToString() );
			writer.WriteAttributeString( "cfflags", ((uint)m_counterFont.FontFlags).ToString() );
			writer.WriteAttributeString( "cfcolor", Tools.ConvertToHex( m_counterFont.Color ) );

			// boxes
			writer.WriteAttributeString( "topbox", ((int)m_topBox).ToString() );
			writer.WriteAttributeString( "botbox", ((int)m_botBox).ToString() );
		
			WriteFontXml( writer );
			writer.WriteEndElement();
		}

		public override string ToString()
		{
			return "Airspeed";
		}
	}
}
