/*
 * Draws a six-bar signal icon in which the bars grow taller from left to right; the first m_count
 * bars are filled green and the rest dark gray. With Flarm shown, red receive bars and gray
 * transmit bars fill the space above the signal bars. AutoSize derives bar width, height, left
 * offset and height step from the symbol size and runs again on every resize. The Outline property
 * lives in the canvas text flags and colours rather than in a field. Only the Flarm switch is
 * saved beyond the shared base, colour and font attributes.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Schema;
using System.Drawing;
using System.ComponentModel;
using System.Drawing.Design;
using GalveDex.Core;
using GalveDex.Core.Enums;
using GalveDex.Core.Converters;
using GalveDex.Symbols.Base;
using GalveDex.Language;
using GalveDex.GUI.Editors.ColorEditor;
using GalveDex.XML.Structure.Base;

namespace GalveDex.Symbols
{
	[Serializable]
	public class GpsSym : NavSym
	{
		public enum eGpsOutline { None = 0, White = 1, Black = 2 };

		// gps symbol properties
		private const int MAX_SIGNAL = 6;
		private int  m_wb;
		private int  m_hb;
		private int  m_ox;
		private int  m_hinc;
		private int  m_count = 5;
		private bool m_bFlarm = false;
		private Color m_color;
		/// <summary>
		/// Receive level and transmit flag drawn by the Flarm overlay; both are set at random each
		/// time ShowFlarm is switched on.
		/// </summary>
		private bool txVal;
		private int rxVal;

		[DisplayName("Show Flarm"), TypeConverter(typeof(YesNoConverter))]
		public bool ShowFlarm 
		{
			get
			{
				return m_bFlarm;
			}
			set 
			{
				SetProperty("ShowFlarm", ref m_bFlarm, value);
				if (m_bFlarm)
				{
					txVal = (new System.Random().Next() & 1) == 0;
					// Next() is never negative, so the remainder is 0..3 and rxVal is 1..4.
					rxVal = new System.Random().Next() % 4 + 1;
				}
			}
		}

		// outline properties:
		private bool outlineShow
		{
			set
			{
				// Turning the outline on or off also stops the symbol from using the parent style.
				m_canvas.SetTextFlags(value ? FontFlags.FF_OUTLINE : FontFlags.FF_NONE);
				UseParentStyle = false;
				Invalidate();
			}
			get
			{
				return (m_canvas.GetTextFlags() & (FontFlags.FF_OUTLINE | FontFlags.FF_OUTLINE2)) != 0;
			}
		}
		private bool outlineWhite
		{
			set { m_canvas.SetTextColor(value ? Color.Black : Color.White); }
			get { return m_canvas.GetOutlineColor() == Color.White; }
		}

		[Category("Color"), DisplayName("Outline")]
		public eGpsOutline Outline
		{
			set
			{
				// Undefined values fall through to default and hide the outline, just like None.
				switch (value)
				{
					case eGpsOutline.None: 
					default:
						outlineShow = false; break;
					case eGpsOutline.White:
						outlineShow = true; outlineWhite = true; break;
					case eGpsOutline.Black:
						outlineShow = true; outlineWhite = false; break;
				}
				Invalidate(); // make sure that the symbol is redrawn
			}
			// Maps the canvas state back onto the enum values: 1 White, 2 Black, 0 None.
			get { return (eGpsOutline)(outlineShow ? (outlineWhite ? 1 : 2) : 0); }
		}

		public int RX
		{
			set { SetProperty("RX", ref rxVal, value); }
			get { return rxVal; }
		}
		public bool TX
		{
			set { SetProperty("TX", ref txVal, value); }
			get { return txVal; }
		}
	
		public GpsSym(PageBase parentPage) : base(parentPage, true, 0, 0, 32, 17)
		{
			Device.GpsSymDefaults(this);
			visibleProperties.Remove("FontFlags");
			visibleProperties.Remove("TextColor");
			visibleProperties.AddRange(new string[] {"Outline", "OutlineColor", "ShowFlarm"});

			this.m_wb	= 3;
			this.m_hb	= this.m_ox = this.m_hinc = 0;
			this.m_color = Color.LimeGreen;
			m_canvas.SetTextAlign(TextAlign.TA_CENTER | TextAlign.TA_BOTTOM);	// we draw all at upper left corner to make calculation of colored rects easy
			MinimumSize = new Size(15, 6);
			// Sizes the bars for the 32 by 17 size passed to the base constructor.
			AutoSize();
		}

		private void AutoSize()
		{
			// For width 32, (32-7)/6 = 4 is capped at 3 and incremented, giving a bar pitch of 4;
			// height 17 then gives m_hb 15, m_ox (32-24+1)>>1 = 4 to centre the six bars, and
			// m_hinc round(0.9*13/6) = 2.
			m_wb = Math.Min((Width - 7) / 6, 3);
			m_wb++;
			m_hb = Height - 2;
			m_ox = ((Width - 6 * m_wb + 1) >> 1);
			m_hinc = (int)Math.Round(0.9 * (m_hb - 2) / 6);
		}

		protected override void OnSizeChanged(EventArgs e)
		{
			base.OnSizeChanged (e);
			AutoSize();
		}

		protected override void OnPaint(Graphics g)
		{
			m_canvas.SetSurface(g);
			// Background frame, drawn with the canvas colours before they are changed below.
			m_canvas.Rectangle(Bounds);

			Color oldBrush = m_canvas.GetBrushColor();
			Color oldPen = m_canvas.GetPenColor();
			Color oldText = m_canvas.GetTextColor();
			bool outlineAvail = this.outlineShow;

			CRect rc = new CRect();
			// The bar edge mixes 60 percent bar colour into the outline colour; without an outline
			// the edge is transparent.
			if(outlineAvail) this.m_canvas.SetPenColor(ColorMix(this.m_canvas.GetOutlineColor(), this.m_color, 60)); // dimmer white
			else			 this.m_canvas.SetPenColor(Color.Transparent);
			this.m_canvas.SetBrushColor(this.m_color);
			for(int i = 0; i < MAX_SIGNAL; i++)
			{
				// From bar m_count on (5, so only the last bar) the fill switches to dark gray.
				if (i == m_count)
				{
					this.m_canvas.SetBrushColor(Globals.COLOR_DARKGRAY);
					if(outlineAvail) this.m_canvas.SetPenColor(ColorMix(this.m_canvas.GetOutlineColor(), Globals.COLOR_DARKGRAY, 60)); // dimmer white
				}
				// Bar i ends one pixel before bar i+1 starts; its top drops by m_hinc per step
				// leftward, so with m_hinc 2 bar 0 starts at 12 and bar 5 at 2, and all bars end
				// at m_hb.
				rc.SetRect(m_ox + i * m_wb, 2 + (5 - i) * m_hinc, m_ox + (i + 1) * m_wb - 1, m_hb);
				// Coordinates are computed from the symbol's top-left corner and then moved to its
				// position.
				rc.OffsetRect(this.Bounds.Left, this.Bounds.Top);
				this.m_canvas.Rectangle(rc.ToRectangle());
			}
			
			if(m_bFlarm)
			{
				// RX bars are drawn in red, the remaining bars in gray while transmitting
				this.m_canvas.SetBrushColor(Globals.COLOR_LIGHTRED);
				if(outlineAvail) this.m_canvas.SetPenColor(ColorMix(this.m_canvas.GetOutlineColor(), Globals.COLOR_LIGHTRED, 60)); // dimmer white
				int i = 0;
				// At most five RX bars, since bar 5 reaches the top and leaves no space above it.
				int count = Math.Min(5, rxVal);
				for(; i < count; i++)
				{
					// Fills from y 2 down to just above the top of signal bar i.
					rc.SetRect(m_ox + i * m_wb, 2, m_ox + (i + 1) * m_wb - 1, 1 + (5 - i) * m_hinc);
					rc.OffsetRect(this.Bounds.Left, this.Bounds.Top);
					this.m_canvas.Rectangle(rc.ToRectangle());
				}
				if(txVal)
				{
					this.m_canvas.SetBrushColor(Globals.COLOR_LIGHTGRAY);
					if(outlineAvail) this.m_canvas.SetPenColor(ColorMix(this.m_canvas.GetOutlineColor(), Globals.COLOR_LIGHTGRAY, 60)); // dimmer white
					// i carries on from the last RX bar, so the gray TX fill covers the remaining
					// slots up to bar 4.
					for(; i < 5; i++)
					{
						rc.SetRect(m_ox + i * m_wb, 2, m_ox + (i + 1) * m_wb - 1, 1 + (5 - i) * m_hinc);
						rc.OffsetRect(this.Bounds.Left, this.Bounds.Top);
						this.m_canvas.Rectangle(rc.ToRectangle());
					}
				}
			}	
			this.m_canvas.SetBrushColor(oldBrush);
			this.m_canvas.SetPenColor(oldPen);
			this.m_canvas.SetTextColor(oldText);
		}

		// perc: 0 .. 100(% of c2)
		private Color ColorMix(Color c1, Color c2, int perc)
		{
			// perc is the share of c2: 60 mixes 40 percent c1 with 60 percent c2, so white and
			// LimeGreen give red 255*0.4+50*0.6 = 132; FromArgb with three values makes the result
			// opaque.
			double k2 = perc / 100.0;
			double k1 = 1 - k2;
			return (Color.FromArgb((int)(c1.R * k1 + c2.R * k2), (int)(c1.G * k1 + c2.G * k2), (int)(c1.B * k1 + c2.B * k2)));
		}

		protected internal override Style GetParentStyle()
		{
			// Uses the page's single style as parent.
			return ParentPage.SingleStyle;
		}

		public override void ReadXml(XmlReader reader)
		{
			reader.MoveToContent();
			
			ReadBaseAttr(reader);
			ReadColorAttr(reader);
		
			// Going through ShowFlarm means a loaded true value also draws new random RX and TX
			// values.
			ShowFlarm = Tools.ReadBoolAttrDef(reader, "flarm", m_bFlarm);

			ReadFontXml(reader);
		}

		public override void WriteXml(XmlWriter writer)
		{
			writer.WriteStartElement("gpssym");
			
			WriteBaseAttr(writer);
			WriteColorAttr(writer);
			
			// Stored as 0 or 1 by BoolToString01.
			writer.WriteAttributeString("flarm", Tools.BoolToString01(m_bFlarm));;

			WriteFontXml(writer);

			writer.WriteEndElement();
		}

		public override string ToString()
		{
			return Lang.GetString("SR__GPS");
		}
	}
}
