/*
 * Draws a vertical wind profile: a framed box holding a stack of altitude bands. Each band is
 * labelled in metres and shows a value pair from a fixed table, as text and as an arrow drawn by
 * an embedded WindSym. OnPaint clips to the bounds, draws the frame, insets the area and hands it
 * to PaintWind. PaintWind works out how many bands fit and shifts the band index so the level
 * m_msl lies inside the visible stack. It then draws a ground line at that level and the bands
 * from the bottom up. Rounded is persisted alongside the base, colour and font data.
 */
using System;
using System.Drawing;
using System.Xml;
using System.ComponentModel;
using GalveDex.XML.Structure;
using GalveDex.XML.Structure.Base;
using GalveDex.Core;
using GalveDex.Core.Attributes;
using GalveDex.Core.Enums;
using GalveDex.Core.Converters;
using GalveDex.Core.Editors;
using GalveDex.GUI.Drawing;
using GalveDex.Language;
using GalveDex.Symbols.Base;
using ctrl = GalveDex.GUI.Controls;
using Math = System.Math;

namespace GalveDex.Symbols
{
	/// <summary>
	/// Summary description for WindProfileSym.
	/// </summary>
	[Serializable]
	internal class WindProfileSym : NavSym
	{
		private const int GUI_ROUND = 8;
		private const float m_msl = 423;
		/// <summary>
		/// Height of one band in metres: band n is labelled n * 300 m, and GetAltInd maps a level
		/// to its band by truncating division.
		/// </summary>
		private static int dWindDiv = 300;
		/// <summary>
		/// Indexed by band number through GetAt. X is printed before the degree sign and, offset by
		/// 180, becomes the arrow angle; Y is printed after the slash.
		/// </summary>
		private static Point[] windVals = new Point[] {new Point(274, 25), new Point(268, 39), new Point(253, 33),
														  new Point(261, 40), new Point(260, 38)};

		#region PROPERTIES
		bool m_bRounded = true;
		#endregion

		#region Properties
		[TypeConverter(typeof(YesNoConverter))]
		[DisplayName("Rounded Corners")]
		[SRCategory("Category_Layout")]
		public bool Rounded
		{
			get {  return m_bRounded; }
			set { SetProperty<bool>("Rounded", ref m_bRounded, value, null); }
		}
		#endregion

		public WindProfileSym(PageBase page)
			: base(page, false, 0, 0, 100, 300)
		{
			// Style properties are hidden because GetParentStyle returns null; FontSize and
			// Rounded become editable instead.
			this.visibleProperties.Remove("UseParentStyle");
			this.visibleProperties.Remove("CurrentStyle");
			this.visibleProperties.AddRange(new string[] { "FontSize", "Rounded" });
			
			// Without a page the font size keeps the base default.
			if(page != null)
				this.FontSize = page.Parent.Parent.Device.GUI_TEXT_MINSIZE;
			this.MinimumSize = new Size(50, 100);
		}

		private static int GetAltInd(float msl)
		{
			// E.g. 423 / 300 = 1.41, truncated to band 1.
			return (int)(msl / WindProfileSym.dWindDiv);
		}

		private static Point GetAt(int i)
		{
			// Casting to uint turns negative indices into huge values, so one comparison rejects
			// both ends; rejected indices give Point.Empty, which PaintWind draws as dashes and a
			// dot.
			return (((uint)i) < WindProfileSym.windVals.Length) ? WindProfileSym.windVals[i] : Point.Empty;
		}

		private void PaintWind(ref CCanvas cnv, CRect rc, float msl)
		{
			int h = cnv.GetTextExtent("Hg").Height;
			// Each band holds two text lines plus 2 px; with "Hg" 10 px tall a band is 22 px.
			int iIncVert = 2 * h + 2;

			// Half a band is held back for the top label, e.g. 290 px gives (290 - 11) / 22 = 12
			// bands; nothing is drawn if none fit.
			int nSteps = ((int)rc.Height - iIncVert / 2) / iIncVert;
			if (nSteps <= 0)
				return;

			/*
			 *	We save the current values.
			 */
			Color	curBrushColor = cnv.GetBrushColor();
			Color	curTextColor = cnv.GetTextColor();
			Color	curPenColor = cnv.GetPenColor();

			// Band rules use the current pen at half its alpha.
			Color	altPenColor = Color.FromArgb(curPenColor.A >> 1, curPenColor);

			Font	curFont = cnv.GetFont();
			/*
			 *	And set up a smaller font for the m.
			 */
			Font smallFont = new Font(LXFontLoader.pfc.Families[0], Math.Max((float)(8 + Device.GUI_TEXT_MINSIZE), curFont.Size) / 2f, GraphicsUnit.Pixel);
			cnv.SetFont(smallFont);

			int iMHeight = cnv.GetTextExtent("M").Height;

			WindSym ws = new WindSym(this.ParentPage);

			ws.Displayed = WindSym.eWindDisplay.Arrow;
			// The arrow fills the band height left after one small label line.
			int size = iIncVert - iMHeight;
			ws.SetBounds(0, 0, size, size);

			// Kept to draw the placeholder dot in the arrow's own colours.
			Color winFill = ws.m_canvas.GetBrushColor();
			Color winOut = ws.m_canvas.GetPenColor();
			cnv.SetFont(curFont);

			// Arrows are centred in the space left of the right-aligned value text, measured with
			// a sample string in the current font.
			int iMid = (rc.Left + (rc.Right - cnv.GetTextExtent("000°/00)").Width))/2;

			// Leftover height is split evenly so the stack is centred; with 290 px and 12 bands,
			// bot sits 13 px above the bottom.
			int bot = (int)rc.Bottom - ((int)rc.Height - iIncVert * nSteps >> 1);
			// The lowest shown band is chosen so the band holding msl is the top one, clamped at
			// 0; for 423 and 12 bands it is 0.
			int iAlt = Math.Max(GetAltInd(msl) - nSteps + 1, 0);

			float falt = msl / WindProfileSym.dWindDiv;
			// Ground height comes from the fractional band position: 1.41 bands * 22 px puts it 31
			// px above bot.
			int ground = bot - (int)Math.Floor(((double)((falt - (float)iAlt) * iIncVert)));

			// A 3 px brown line under a 1 px yellow one gives an outlined ground mark.
			cnv.SetPenColor(Globals.COLOR_BROWN);
			cnv.SetPenWidth(3);
			cnv.MoveTo((int)rc.Left - 1, ground);
			cnv.LineTo((int)rc.Right + 1, ground);

			cnv.SetPenColor(Globals.COLOR_YELLOW);
			cnv.SetPenWidth(1);
			cnv.MoveTo((int)rc.Left, ground);
			cnv.LineTo((int)rc.Right, ground);

			cnv.SetPenColor(altPenColor);

			for (int i = 0; i < nSteps; ++i)
			{
				Point at = WindProfileSym.GetAt(i + iAlt);

				int ici = bot - i * iIncVert;
				cnv.SetFont(smallFont);
				cnv.SetTextAlign(TextAlign.TA_BASELINE);

				string msg = (i + iAlt) * WindProfileSym.dWindDiv + "m";

				// The label sits at the left, and the rule starts after it only if room is left.
				cnv.ExtTextOut(rc.Left, ici, true, Bounds, msg);
				int x2 = rc.Left + cnv.GetTextExtent(msg).Width;
				if(x2 < rc.Right)
				{
					cnv.MoveTo(x2, ici);
					cnv.LineTo(rc.Right, ici);
				}

				// Value text and arrow sit half a band above the boundary, in the middle of the
				// band.
				ici = ici - (iIncVert >> 1);
				cnv.SetFont(curFont);
				cnv.SetTextAlign(TextAlign.TA_RIGHT | TextAlign.TA_BASELINE);

				if (at == Point.Empty)
					cnv.ExtTextOut(rc.Right, ici, false, Bounds, "---°/---");
				else
					cnv.ExtTextOut(rc.Right, ici, false, Bounds, at.X + "°/" + at.Y);

				int iSiz = ws.Width;
				// The arrow keeps its size and is only moved to this band's centre.
				ws.SetBounds(iMid - iSiz / 2, ici - iSiz / 2, iSiz, iSiz);
				if (at != Point.Empty)
				{
					ws.Angle = 180 + at.X;
					ws.Paint(ref cnv);
				}
				else
				{
					// Bands without data get a 6 px dot at the arrow centre, then the band pen is
					// restored for the next rule.
					Point imdl = new CRect(ws.Bounds).CenterPoint();
					CRect irc1 = new CRect(imdl.X - 3, imdl.Y - 3, imdl.X + 3, imdl.Y + 3);
					cnv.SetBrushColor(winFill);
					cnv.SetPenColor(winOut);
					cnv.Ellipse(irc1);
					cnv.SetPenColor(altPenColor);
				}
			}

			// The top boundary also gets a label and rule, so n bands show n + 1 levels.
			int iit = bot - nSteps * iIncVert;
			cnv.SetFont(smallFont);
			cnv.SetTextAlign(TextAlign.TA_BASELINE);
			
			string dbgm = (nSteps + iAlt) * WindProfileSym.dWindDiv + "m";
			cnv.ExtTextOut(rc.Left, iit, true, Bounds, dbgm);
			int iii = rc.Left + cnv.GetTextExtent(dbgm).Width;
			if (iii < rc.Right)
			{
				cnv.MoveTo(iii, iit);
				cnv.LineTo(rc.Right, iit);
			}

			// Canvas colours and font go back to what the caller had.
			cnv.SetBrushColor(curBrushColor);
			cnv.SetTextColor(curTextColor);
			cnv.SetPenColor(curPenColor);
			cnv.SetFont(curFont);
		}
	

		#region Paint
		protected override void OnPaint(Graphics g)
		{
			m_canvas.SetSurface(g);
			Rectangle clipRect = m_canvas.GetSDLClipRectangle();

			// The caller's clip rectangle was saved above and is put back after drawing.
			m_canvas.SetSDLClipRectangle(this.Bounds);
			if (m_bRounded) 
				m_canvas.RoundRect(this.Bounds, GUI_ROUND);
			else 
				m_canvas.Rectangle(this.Bounds);

			CRect irc = new CRect(this.Bounds);
			// Negative inflate insets the drawing area so the bands stay inside the frame.
			irc.InflateRect(-10, -5);

			this.PaintWind(ref m_canvas, irc, m_msl);

			m_canvas.SetSDLClipRectangle(clipRect);
		}
		#endregion
		

		#region IXmlSupport
		public override void ReadXml(XmlReader reader)
		{
			reader.MoveToContent();
			ReadBaseAttr(reader);
			ReadColorAttr(reader);
			// A missing attribute keeps the current value as its default.
			m_bRounded	= Tools.ReadBoolAttrDef(reader,  "rounded",	m_bRounded);
			ReadFontXml(reader);
		}

		public override void WriteXml(XmlWriter writer)
		{
			writer.WriteStartElement("windprofilesym");
			WriteBaseAttr(writer);
			WriteColorAttr(writer);
			writer.WriteAttributeString("rounded",	Tools.BoolToString01(m_bRounded));
			WriteFontXml(writer);
			writer.WriteEndElement();
		}
		#endregion

		#region Property Window Support
		public override string ToString()
		{
			return "Wind Profile";
		}

		protected internal override Style GetParentStyle()
		{
			return null;
		}
		#endregion
	}
}
