/*
 * Draws a battery icon: a body rectangle, a small terminal nub to its left and a filled interior
 * in m_color, with an optional outline around the body and nub. OnSizeChanged recomputes the body
 * size and offset that OnPaint uses, and OnPaint draws in control coordinates shifted by Bounds.
 * ReadXml and WriteXml handle the same three groups of attributes in the same order.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Xml;
using GalveDex.Core;
using GalveDex.Core.Converters;
using GalveDex.Core.Enums;
using GalveDex.Language;
using GalveDex.Symbols.Base;
using GalveDex.XML.Structure.Base;

namespace GalveDex.Symbols
{
	[Serializable]
	public class BatterySym : NavSym
	{
		/// <summary>
		/// Body width, height and offsets keep these initial values until OnSizeChanged recomputes
		/// them.
		/// </summary>
		int m_wb = 15;
		int m_hb = 7;
		Color m_color;
		int m_ox = 0;
		int m_oy = 0;

		/// <summary>
		/// Creates a new BatterySym object.
		/// </summary>
		/// <param name="parentPage"></param>
		public BatterySym(PageBase parentPage)
			: base(parentPage, true, 0, 0, 32, 17)
		{
			Device.BatterySymDefaults(this);

			visibleProperties.Remove("FontFlags");
			visibleProperties.Add("Outline");

			m_color = Color.Lime;


			BackgroundColor = Color.Transparent;
			BorderColor = Color.Transparent;
			TextColor = Color.White;
			MinimumSize = new Size(24, 9);
		}

		#region properties

		/// <summary>
		/// Controls whether an outline is drawn around the battery.
		/// </summary>
		[TypeConverter(typeof(ShowHideConverter))]
		public bool Outline
		{
			get
			{
				// Either outline flag counts as outlined, though the setter only ever writes
				// FF_OUTLINE or FF_NOOUTLINE.
				return ((m_canvas.GetTextFlags() & (FontFlags.FF_OUTLINE | FontFlags.FF_OUTLINE2)) != 0);
			}
			set
			{
				m_canvas.SetTextFlags((FontFlags)(value ? FontFlags.FF_OUTLINE : FontFlags.FF_NOOUTLINE));
				Invalidate();
			}
		}

		#endregion

		#region Event Handlers

		protected override void OnSizeChanged(EventArgs e)
		{
			base.OnSizeChanged(e);
			// Body is capped at 20x10 and centred, shifted right to leave room for the nub; at the
			// default 32x17 this gives wb 20, hb 10, ox ((32-2-20)>>1)+3 = 8, oy (17-10)>>1 = 3.
			m_wb = Math.Min(this.Width - 11, 20);
			m_hb = Math.Min(this.Height - 4, 10);
			m_ox = (Width - 2 - m_wb >> 1) + 3;
			m_oy = Height - m_hb >> 1;
		}


		protected override void OnPaint(Graphics g)
		{
			m_canvas.SetSurface(g);
			m_canvas.Rectangle(Bounds);


			// Pen and brush colours are saved here and restored at the end, so later drawing on
			// the canvas keeps its colours.
			Color oldBrush = m_canvas.GetBrushColor();
			Color oldPen = m_canvas.GetPenColor();
			bool outline = this.Outline;

			CRect rctBatt = new CRect();
			CRect rctBattHole = new CRect();

			m_canvas.SetPenColor(m_canvas.GetTextColor());
			m_canvas.SetBrushColor(Color.Transparent);


			rctBatt.SetRect(m_ox, m_oy, m_ox + m_wb, m_oy + m_hb);
			rctBatt.OffsetRect(Bounds.Left, Bounds.Top);
			m_canvas.Rectangle(rctBatt.ToRectangle());
			if (this.Outline)
			{
				// Outline is one pixel outside the body, then the rectangle is shrunk back for the
				// nub and fill.
				rctBatt.InflateRect(1, 1);
				m_canvas.SetPenColor(m_canvas.GetOutlineColor());
				m_canvas.Rectangle(rctBatt.ToRectangle());
				rctBatt.InflateRect(-1, -1);
			}

			// Nub is 2 pixels wide against the body's left edge, shrunk vertically by
			// (height-3)>>1 on each side; a height of 10 gives 3.
			rctBattHole.SetRect(rctBatt.Left - 2, rctBatt.Top, rctBatt.Left, rctBatt.Bottom);
			rctBattHole.InflateRect(0, -(rctBatt.Height - 3 >> 1));

			if (outline)
			{
				rctBattHole.InflateRect(1, 1, -1, 1);
				m_canvas.FillSolidRect(rctBattHole.ToRectangle(), m_canvas.GetOutlineColor());
				rctBattHole.InflateRect(-1, -1, 1, -1);
			}
			m_canvas.FillSolidRect(rctBattHole.ToRectangle(), m_canvas.GetTextColor());


			m_canvas.SetBrushColor(m_color);
			m_canvas.SetPenColor(Color.Transparent);

			// Interior fill sits one pixel inside the body so the pen-drawn body edge stays
			// visible.
			rctBatt.InflateRect(-1, -1);

			m_canvas.Rectangle(rctBatt.ToRectangle());

			m_canvas.SetBrushColor(oldBrush);
			m_canvas.SetPenColor(oldPen);
		}

		protected internal override Style GetParentStyle()
		{
			return ParentPage.SingleStyle;
		}
		#endregion

		#region XML

		/// <summary>
		/// Initializes the BatterySym with values from the reader.
		/// </summary>
		/// <param name="reader"></param>
		public override void ReadXml(XmlReader reader)
		{
			reader.MoveToContent();

			ReadBaseAttr(reader);
			ReadColorAttr(reader);
			ReadFontXml(reader);
		}

		/// <summary>
		/// Serializes the BatterySym to the writer as XML.
		/// </summary>
		/// <param name="writer"></param>
		public override void WriteXml(XmlWriter writer)
		{
			writer.WriteStartElement("batterysym");
			WriteBaseAttr(writer);
			WriteColorAttr(writer);
			WriteFontXml(writer);
			writer.WriteEndElement();
		}


		#endregion

		public override string ToString()
		{
			return Lang.GetString("SR__Battery");
		}
	}
}
