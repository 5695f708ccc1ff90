/*
 * Draws a round status light and stores its settings as XML attributes. The constructor picks a
 * random on or off state and default colors, and the setters pass changes through SetProperty,
 * with LedSize clamped. OnPaint puts an optional ON/OFF word at the top and an optional title at
 * the bottom, removes one font height from the LED area for each of them, and fills a circle
 * centred in what remains. ReadXml and WriteXml use the same attribute names.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Xml;
using System.Drawing.Design;
using System.Drawing.Drawing2D;

using GalveDex.Core;
using GalveDex.Core.Enums;
using GalveDex.GUI.Editors;
using GalveDex.GUI.Drawing;
using GalveDex.Symbols.Base;
using GalveDex.XML.Structure.Base;

namespace GalveDex.Symbols
{
	/// <summary>
	/// Structure of an LED symbol.
	/// </summary>
	[Serializable]
	public class LedSym : NavSym
	{
		/// <summary>
		/// m_bStatus is set only in the constructor; painting uses it to choose the on or off color
		/// and the ON/OFF word.
		/// </summary>
		private bool
			m_bStatus,
			m_bShowTitle,
			m_bShowStatusText;

		private Color
			m_cOn,
			m_cOff;

		private String
			m_csTitle;

		private int
			m_iLedSize;

		#region Public methods and properties

		[DisplayName("On Color")]
		[Editor( typeof(GUI.Editors.ColorEditor.CustomColorEditor), typeof(UITypeEditor) )]
		[Category("Status")]
		public Color OnColor
		{
			get { return m_cOn; }
			set { SetProperty("OnColor", ref m_cOn, value); }
		}

		[DisplayName("Off Color")]
		[Editor( typeof(GUI.Editors.ColorEditor.CustomColorEditor), typeof(UITypeEditor) )]
		[Category("Status")]
		public Color OffColor
		{
			get { return m_cOff; }
			set { SetProperty("OffColor", ref m_cOff, value); }
		}

		[DisplayName("Show Title")]
		[Category("Layout")]
		public bool ShowTitle
		{
			get { return m_bShowTitle; }
			set { SetProperty("ShowTitle", ref m_bShowTitle, value); }
		}

		[DisplayName("Show Status Text")]
		[Category("Layout")]
		public bool ShowStatusColor
		{
			get { return m_bShowStatusText; }
			set { SetProperty("ShowStatusColor", ref m_bShowStatusText, value); }
		}

		[DisplayName("Title Text")]
		[Category("Title")]
		public string TitleText
		{
			get { return m_csTitle; }
			set { SetProperty("TitleText", ref m_csTitle, value); }
		}

		[DisplayName("Led Size")]
		[Category("Layout")]
		public int LedSize
		{
			get { return m_iLedSize; }
			// The value is clamped to 10..100 before it is stored, so 5 stores 10 and 150 stores
			// 100.
			set { SetProperty("LedSize", ref m_iLedSize, Math.Max(10, Math.Min(value, 100))); }
		}

		public LedSym(XML.Structure.Base.PageBase parent)
			: base(parent, false, 0, 0, 70, 80)
		{
			MinimumSize = new Size(30, 30);

			m_cOn = Core.Globals.COLOR_GREEN;
			m_cOff = Core.Globals.COLOR_RED;
			// The lowest random bit decides whether this preview starts lit or unlit, so separate
			// instances can differ.
			m_bStatus = (new Random().Next() & 1) == 0;
			m_iLedSize = 25;
			m_bShowTitle = true;
			m_bShowStatusText = true;
			m_csTitle = "status";

			// Replacing the base list limits the property grid to these names, which match the
			// properties declared above.
			visibleProperties.Clear();
			visibleProperties.AddRange(new string[] { "Location", "Size", "BorderColor", "FontSize", "FontFlags", "TextColor", "OnColor", "OffColor", "ShowTitle", "ShowStatusColor", "TitleText", "LedSize"});
		}

		#endregion

		#region Protected and Internal methods

		protected override void OnPaint(Graphics g)
		{
			m_canvas.SetSurface( g );
			CRect rcBounds = new CRect( Bounds );
			int iTextHeight = (int)m_canvas.GetFont().Size;
			TextAlign taBackup = m_canvas.GetTextAlign();

			if ( m_bShowStatusText ) {
				m_canvas.SetTextAlign( TextAlign.TA_CENTER );
				m_canvas.ExtTextOut( false, Bounds, m_bStatus ? "ON" : "OFF" );
				// The word is aligned within the full Bounds, while the LED area loses one text
				// height at its top so the circle sits below the word.
				rcBounds.Top += iTextHeight;
			}

			if ( m_bShowTitle ) {
				m_canvas.SetTextAlign( TextAlign.TA_CENTER | TextAlign.TA_BOTTOM );
				m_canvas.ExtTextOut( false, Bounds, m_csTitle );
				rcBounds.Bottom -= iTextHeight;
			}

			m_canvas.SetTextAlign( taBackup );

			Point ptCenter = rcBounds.CenterPoint();
			int iRadius = m_iLedSize / 2;
			Color clrLED = m_bStatus ? m_cOn : m_cOff;
			Graphics gr = m_canvas.GetSurface();

			{	// Inlined draw circle
				// This is a midpoint circle fill that draws vertical columns for mirrored octants.
				// Trace for radius 2: d starts at -1; the first pass moves fx to 1 and d to 2,
				// then draws x±1 over y±2 and x±2 over y±1. The second pass drops fy to 1 and
				// moves fx to 2, and the loop ends.
				int d = 1 - iRadius;
				int deltaE = 0;
				int deltaSE = -2 * iRadius;
				int fx = 0, fy = iRadius;

				// The centre column spans the full diameter and is drawn once. The +1 makes the
				// lower end inclusive.
				TapeRenderer.DrawVerticalShade( gr, ptCenter.X, ptCenter.Y - iRadius, ptCenter.Y + iRadius + 1, clrLED );

				while (fx < fy) {
					if (d >= 0) {
						fy--;
						d += (deltaSE += 2);
					}
					fx++;
					d += (deltaE += 2) + 1;

					TapeRenderer.DrawVerticalShade( gr, ptCenter.X - fx, ptCenter.Y - fy, ptCenter.Y + fy + 1, clrLED );
					TapeRenderer.DrawVerticalShade( gr, ptCenter.X + fx, ptCenter.Y - fy, ptCenter.Y + fy + 1, clrLED );
					TapeRenderer.DrawVerticalShade( gr, ptCenter.X - fy, ptCenter.Y - fx, ptCenter.Y + fx + 1, clrLED );
					TapeRenderer.DrawVerticalShade( gr, ptCenter.X + fy, ptCenter.Y - fx, ptCenter.Y + fx + 1, clrLED );
				}
			}

			// The outline is drawn with a transparent brush so the shading stays visible. The
			// saved brush color is put back afterwards.
			Color clrBackup = m_canvas.GetBrushColor();
			m_canvas.SetBrushColor( Core.Globals.COLOR_TRANSPARENT );
			m_canvas.Circle(ptCenter.X, ptCenter.Y, iRadius);
			m_canvas.SetBrushColor( clrBackup );
		}

		public override void ReadXml(XmlReader reader)
		{
			// An empty element leaves the constructor defaults in place.
			if (reader.IsEmptyElement) return;
			reader.MoveToContent();
			ReadBaseAttr(reader);
			ReadColorAttr(reader);

			// Each read passes the current field value as its default argument.
			m_cOn = Core.Tools.ReadColorAttrDef(reader, "con", m_cOn);
			m_cOff = Core.Tools.ReadColorAttrDef(reader, "coff", m_cOff);
			m_iLedSize = Core.Tools.ReadIntAttrDef(reader, "ledsize", m_iLedSize);
			m_bShowTitle = Core.Tools.ReadBoolAttrDef(reader, "title", m_bShowTitle);
			m_bShowStatusText = Core.Tools.ReadBoolAttrDef(reader, "status", m_bShowStatusText);
			m_csTitle = Core.Tools.ReadStringAttrDef(reader, "titletext", m_csTitle);

			ReadFontXml(reader);
		}

		public override void WriteXml(XmlWriter writer)
		{
			writer.WriteStartElement("ledsym");
			WriteBaseAttr(writer);
			WriteColorAttr(writer);

			writer.WriteAttributeString("con", Core.Tools.ConvertToHex(this.m_cOn));
			writer.WriteAttributeString("coff", Core.Tools.ConvertToHex(this.m_cOff));
			writer.WriteAttributeString("ledsize", m_iLedSize.ToString());
			writer.WriteAttributeString("title", Core.Tools.BoolToString01(m_bShowTitle));
			writer.WriteAttributeString("status", Core.Tools.BoolToString01(m_bShowStatusText));
			// The title is skipped when empty, so on reading back the constructed title "status"
			// stays.
			if (!String.IsNullOrEmpty(m_csTitle))
				writer.WriteAttributeString("titletext", m_csTitle);

			WriteFontXml(writer);

			writer.WriteEndElement();
		}

		protected internal override Base.Style GetParentStyle()
		{
			return null;
		}

		#endregion

		public override string ToString()
		{
			return "Status LED";
		}
	}
}
