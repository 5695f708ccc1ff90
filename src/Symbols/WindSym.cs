/*
 * Draws a wind symbol in one of three modes: the base arrow, a ring of red dots with two small
 * plane markers, or both. Dot sizes come from a Random seeded once per instance, so repeated
 * paints of one symbol draw the same ring. Display mode and plane size are persisted in XML. Paint
 * lets another symbol, such as WindProfileSym, draw this one onto its own canvas surface.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Drawing;
using System.Xml;
using GalveDex.XML.Structure;
using GalveDex.XML.Structure.Base;
using GalveDex.Core;
using GalveDex.Core.Attributes;
using GalveDex.Core.Enums;
using GalveDex.Core.Editors;
using GalveDex.GUI.Common.Base;
using GalveDex.GUI.Drawing;
using GalveDex.Language;
using GalveDex.Symbols.Base;
using ctrl = GalveDex.GUI.Controls;
using Math = System.Math;


namespace GalveDex.Symbols
{
	/// <summary>
	/// Summary description for WindSym.
	/// </summary>
	[Serializable]
	public class WindSym : WindBaseSym
	{
		#region Members
		private eWindDisplay m_eDisplay = eWindDisplay.All;
		private int m_iMiniSize = 8;
		/// <summary>
		/// Multiplied by 40 to give 140, the angle in degrees of the marker dot on the ring.
		/// </summary>
		private const double m_dVario = 3.5;
		/// <summary>
		/// Reused on every paint so the pseudo-random dot sizes stay the same between repaints.
		/// </summary>
		private int randomSeed;
		#endregion
	
		#region Properties
		[DisplayName("Displayed")]
		public eWindDisplay Displayed
		{
			get { return this.m_eDisplay; }
			set { SetProperty<eWindDisplay>("Displayed", ref m_eDisplay, value , null); }
		}

		[DisplayName("Plane Size")]
		public int MiniPlaneSize
		{
			get { return this.m_iMiniSize; }
			set 
			{
				// Clamped to 8..80; MiniPlane treats 8 as the unit size.
				int newVal = Math.Min(Math.Max(8, value), 80);
				SetProperty<int>("MiniPlaneSize", ref m_iMiniSize, newVal, null);
			}
		}
		#endregion

		#region Construction
		public WindSym(PageBase parentPage) : base(parentPage)
		{
			randomSeed = new Random().Next();
			Device.WindSymDefaults(this);
			this.visibleProperties.Remove("BorderColor");
			this.visibleProperties.Remove("BackgroundColor");
			this.visibleProperties.Remove("FontFlags");
			this.visibleProperties.Add("Displayed");
			this.visibleProperties.Add("MiniPlaneSize");
		}
		#endregion

		protected override void OnPaint(Graphics g)
		{
			// Thermal skips the base arrow but still needs the surface set for the ring; Arrow
			// skips the ring; All draws both.
			if (m_eDisplay != eWindDisplay.Thermal)
				base.OnPaint(g);
			else
				m_canvas.SetSurface(g);

			if (m_eDisplay != eWindDisplay.Arrow)
				DrawVarioCircles(this.m_canvas);
		}

		private void MiniPlane(CCanvas cnv, int x, int y)
		{
			// Scale relative to size 8. At 8, f = 1, and Math.Round rounds halves to even, so i =
			// 2, i1 = round(2.5) = 2 and i2 = round(5.5) = 6.
			float f = (float)this.m_iMiniSize / 8f;
			int i = (int)Math.Round(f * 2.0f);
			int i1 = (int)Math.Round(f * 2.5f);
			int i2 = (int)Math.Round(f * 5.5f);

			float v = cnv.GetPenWidth();
			// The stroke grows with the scale but never drops below 1 px; the old width is
			// restored at the end.
			cnv.SetPenWidth(Math.Max((int)Math.Round(f), 1));

			cnv.MoveTo(x, y - i1);
			cnv.LineTo(x, y + i2);
			cnv.MoveTo(x + i2, y);
			cnv.LineTo(x - i2, y);

			cnv.MoveTo(x + i, y + i2);
			cnv.LineTo(x - i, y + i2);


			cnv.SetPenWidth(v);
		}


		private void DrawVarioCircles(CCanvas dc)
		{
			int i, ix, iy, iz, radius, dotRadius1, dotRadius2, dotRadius3, dotRadius4, dotRadius5, z;
			CRect r = new CRect();
			Point pt = Point.Empty;
			// Get the color and state of our dc
			pt.X = (this.Bounds.Left + this.Bounds.Right) >> 1;	// center.X
			pt.Y = (this.Bounds.Top + this.Bounds.Bottom) >> 1;	// center.Y
			// The ring radius is half the height.
			radius = this.Bounds.Height >> 1;
			// Thresholds 0.7, 1.4, 2.1 and 2.8 sort the random value into five dot sizes.
			double lim0 = 0.1 * 7.0;
			double lim2 = 0.2 * 7.0;
			double lim4 = 0.3 * 7.0;
			double lim6 = 0.4 * 7.0;

			// Minimums keep the sizes distinct on tiny symbols; at radius 50 the sizes are 3, 4,
			// 6, 7 and 9 px.
			dotRadius1 = Math.Max((int)(0.06f * radius), 1);
			dotRadius2 = Math.Max((int)(0.09f * radius), 2);
			dotRadius3 = Math.Max((int)(0.12f * radius), 3);
			dotRadius4 = Math.Max((int)(0.15f * radius), 4);
			dotRadius5 = Math.Max((int)(0.18f * radius), 5);

			Color curBrushColor = dc.GetBrushColor();
			Color curPenColor = dc.GetPenColor();

			Random rand = new Random(randomSeed);

			for (i = 0; i < 360; i += 10)
			{
				ix = (int)(pt.X + radius * Math.Cos(i / 180.0 * Math.PI));
				iy = (int)(pt.Y + radius * Math.Sin(i / 180.0 * Math.PI));

				// rand.Next(3) gives 0 to 2 and rand.Next(7) gives 0 to 6, so a lies between -6
				// and 6. Negative values and a zero factor get the smallest dot. The draw order
				// must stay fixed, or the seeded sizes change.
				double a = Math.Sin((double)i * rand.Next(3) / 180.0 * Math.PI) * rand.Next(7);
				if (a < lim0)
					z = dotRadius1;
				else if (a < lim2)
					z = dotRadius2;
				else if (a < lim4)
					z = dotRadius3;
				else if (a < lim6)
					z = dotRadius4;
				else
					z = dotRadius5;

				r.SetRect(ix - z, iy - z, ix + z, iy + z);
				dc.SetBrushColor(Color.Red);
				dc.Ellipse(r);
			}
			dc.SetPenColor(Color.Black);
			// Plane markers sit just outside the ring on the right and left.
			MiniPlane(dc, pt.X + radius + 6, pt.Y);
			MiniPlane(dc, pt.X - radius - 3, pt.Y);
			// Colours are restored before the marker dot, so it is drawn in the caller's colours
			// rather than red.
			dc.SetBrushColor(curBrushColor);
			dc.SetPenColor(curPenColor);

			// The mid point on the circle for the average speed / drift
			ix = (int)(pt.X + radius * Math.Cos(m_dVario * 40.0 * Math.PI / 180.0));
			iy = (int)(pt.Y + radius * Math.Sin(m_dVario * 40.0 * Math.PI / 180.0));

			// Marker size follows the height, at least 1 px.
			iz = Math.Max(1, Height / 40);
			r.SetRect(ix - iz, iy - iz, ix + iz, iy + iz);
			dc.Ellipse(r);
		}


		#region IXmlSupport
		public override void ReadXml(XmlReader reader)
		{
			reader.MoveToContent();
			ReadBaseAttr(reader);
			this.m_eDisplay = Tools.ReadEnumAttrDef<eWindDisplay>(reader, "thermal", m_eDisplay);
			this.m_iMiniSize = Tools.ReadIntAttrDef(reader, "minisize", m_iMiniSize);
			ReadFontXml(reader);
		}

		public override void WriteXml(XmlWriter writer)
		{
			writer.WriteStartElement("windsym");
			WriteBaseAttr(writer);
			// The display mode is stored as its integer value under the "thermal" attribute, which
			// ReadXml reads back.
			writer.WriteAttributeString("thermal", ((int)this.m_eDisplay).ToString());
			writer.WriteAttributeString("minisize", this.m_iMiniSize.ToString());
			WriteFontXml(writer);
			writer.WriteEndElement();
		}
		#endregion

		#region Enums
		public enum eWindDisplay
		{
			Arrow = 0,
			All = 1,
			Thermal = 2,
		}
		#endregion	

		#region Property Window Support
		public override string ToString()
		{
			return Lang.GetString("SR__Wind");
		}

		protected internal override Style GetParentStyle()
		{
			return this.ParentPage.SingleStyle;
		}

		public void Paint(ref CCanvas cnv)
		{
			// WindProfileSym moves this symbol with SetBounds before each call.
			this.OnPaint(cnv.GetSurface());
		}
		#endregion
	}	
}
