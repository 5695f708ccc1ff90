/*
 * Draws a ball that slides horizontally between two vertical bars, offset from the center by Value
 * times the bar spacing. MakeBall scales the ball image to the control height when the symbol is
 * built and again on every size change, and OnPaint draws that image with an outline and the bars.
 * Only Location and Size appear in the property grid, and the XML form holds only base attributes.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Xml;
using GalveDex.Core;
using GalveDex.Symbols.Base;
using GalveDex.XML;
using GalveDex.XML.Structure.Base;
using GalveDex.GUI.Drawing;

namespace GalveDex.Symbols
{
	[Serializable]
    class BallSym : NavSym
	{
		#region Property-Stuff
		Image m_surBall;

        double m_dValue;

		public Double Value
		{
			get
			{
				return this.m_dValue;
			}
			set
			{
				SetProperty<double>("Value", ref m_dValue, value);
			}
		}
		#endregion

		#region Helpers
		/// <summary>
		/// Scales the gray ball resource to the height rounded down to even, so 33 becomes 32. If
		/// the resource is missing or has zero height, a light gray filled circle of that size is
		/// drawn instead.
		/// </summary>
		void MakeBall()
		{
			this.m_surBall = null;

			Bitmap ball = GalveDex.Properties.Resources.grayball;

			int y = Bounds.Height & ~1;

			if (ball != null && ball.Height != 0)
			{
				double zoom = (double)y / ball.Height;

				this.m_surBall = new Bitmap(ball, (int)(ball.Width * zoom), (int)(ball.Height * zoom));
			}
			else
			{
				this.m_surBall = new Bitmap(y, y);
				Graphics gx = Graphics.FromImage(this.m_surBall);
				gx.FillEllipse(new SolidBrush(Globals.COLOR_LIGHTGRAY), 0, 0, y, y);
			}
		}

		#endregion

		#region Construction/Destruction

		public BallSym(PageBase parent) : base(parent, false, 0, 0, 100, 32)
		{
			this.m_surBall = null;
			m_dValue = 0;

			MakeBall();

			visibleProperties.Clear();
			visibleProperties.Add("Location");
			visibleProperties.Add("Size");

			this.MinimumSize = new Size(15, 10);
		}

		#endregion

		#region Render
		protected override void OnPaint(Graphics g)
		{
			CRect rect = new CRect(Bounds);

			int h = rect.Height;

			// Below 3 pixels of height nothing is drawn.
			if (h < 3)
				return;

			m_canvas.SetSurface(g);
			m_canvas.SetBrushColor(Globals.COLOR_TRANSPARENT);

			Region oldClip = m_canvas.GetSurface().Clip;

			m_canvas.SetSDLClipRectangle(rect.ToRectangle());

			// Example: a 32-pixel ball gives hBall 16 and bars 38 apart, so a Value of 0.5 moves
			// the ball 19 pixels right of center.
			int hBall = (this.m_surBall != null ? this.m_surBall.Width : h)/ 2;
			int wBar = hBall + hBall + 6;
			
			Point center = rect.CenterPoint();

			int X = (int)Math.Round(m_dValue * wBar);
			int Y = rect.Top + hBall + hBall - 1;
			
			g.DrawImage(this.m_surBall, center.X - hBall + X, rect.Top);
			m_canvas.SetPenWidth(1);
			m_canvas.SetPenColor(Globals.COLOR_BLACK);

			m_canvas.Ellipse(center.X - hBall + X, rect.Top, center.X + hBall + X - 1, Y);

			// bar
			int xbw2 = wBar / 2;
			
			// Each bar is a 4-pixel black line overdrawn by a 2-pixel white one, which leaves a
			// white line with black edges.
			m_canvas.SetPenWidth(4);
			m_canvas.SetPenColor(Globals.COLOR_BLACK);

			m_canvas.MoveTo(center.X - xbw2 - 1, rect.Top);
			m_canvas.LineTo(center.X - xbw2 - 1, rect.Bottom);

			m_canvas.MoveTo(center.X + xbw2, rect.Top);
			m_canvas.LineTo(center.X + xbw2, rect.Bottom);

			m_canvas.SetPenWidth(2);
			m_canvas.SetPenColor(Globals.COLOR_WHITE);

			m_canvas.MoveTo(center.X - xbw2 - 1, rect.Top);
			m_canvas.LineTo(center.X - xbw2 - 1, rect.Bottom);

			m_canvas.MoveTo(center.X + xbw2, rect.Top);
			m_canvas.LineTo(center.X + xbw2, rect.Bottom);

			m_canvas.GetSurface().Clip = oldClip;
		}

		protected override void OnSizeChanged(EventArgs e)
		{
			base.OnSizeChanged(e);

			this.MakeBall();
		}
		#endregion

		#region Serialization/DeSerialization
		public override void ReadXml(XmlReader reader)
		{
			if (reader.IsEmptyElement)
				return;

			reader.MoveToContent();

			ReadBaseAttr(reader);
		}

		public override void WriteXml(XmlWriter writer)
		{
			writer.WriteStartElement("ballsym");
			
			WriteBaseAttr(writer);
			
			writer.WriteEndElement();
		}
		#endregion

		protected internal override Style GetParentStyle()
		{
			return null;
		}

		public override string ToString()
		{
			return "Ball";
		}
	}
}
