/*
 * Draws a fixed display panel. The left three quarters hold a ring of twelve small circles around
 * a plane outline, with the top circle filled red. The right quarter holds a column of five bars,
 * with the second bar filled red and the middle bar marked by a horizontal line and a short
 * vertical tick. The outline is the second entry of PlaneSym.Planes and is refitted to the left
 * area on every paint. Only base and color attributes go to XML.
 */
using System;
using System.Linq;
using System.Drawing;
using System.Xml;
using System.Xml.Serialization;
using System.Windows.Forms;
using GalveDex.Core;
using GalveDex.GUI.Drawing;
using GalveDex.XML.Structure.Base;

namespace GalveDex.Symbols
{
	[Serializable]
	public class PflauSym : GalveDex.Symbols.Base.PolySym
	{
		public PflauSym(PageBase parentPage) : base(parentPage, true, 100, 75)
		{
			m_canvas.SetBrushColor(Color.FromArgb(224, Globals.COLOR_BLACK));
			m_canvas.SetPenColor(Globals.COLOR_BLACK);
			SetPoints(PlaneSym.Planes[1]);
			InitPlane();
			MinimumSize = new Size(40, 30);
			visibleProperties.Clear();
			visibleProperties.AddRange(new string [] { "UseParentStyle", "Location", "Size", "BackgroundColor","BorderColor"  });
		}
		public void InitPlane() 
		{
			CRect rc = new CRect(Bounds);
			// The right edge is moved to three quarters of the width; e.g. width 100 gives a
			// 75-wide plane area.
			rc.Right = rc.Left + (rc.Width * 3 >> 2);
			CalcPoints(0, 0.3, rc.ToRectangle());
		}
		protected override void OnPaint(Graphics g)
		{
			SetPoints(PlaneSym.Planes[1]);
			m_canvas.SetSurface(g);

			CRect	rcTriangle = new CRect();
			CRect	rcRound	= new CRect(Bounds);
			rcRound.Right = rcRound.Left + (rcRound.Width * 3 >> 2);   
			Color	oldBrush	= m_canvas.GetBrushColor();
			Color	oldPen		= m_canvas.GetPenColor();

			Color	color		= Globals.COLOR_RED;

			//clear Rect
			m_canvas.Rectangle(Bounds);


			// Circles sit on a ring of radius 0.8 r, with r half the smaller side of the left area
			// and each circle's radius 15% of r but at least 3; e.g. a 75x75 area gives r = 37 and
			// dr = 5.
			int	r  = Math.Min( rcRound.Width, rcRound.Height )>> 1;
			int	dr	= (int)Math.Max(0.15 * r, 3);
			int	x, y;
			int	cx = (rcRound.Left + rcRound.Right) >> 1;
			int	cy = (rcRound.Top + rcRound.Bottom) >> 1;

			// The ring is drawn with a second canvas on the same surface, and m_canvas colors are
			// set separately for the outline and the bars.
			CCanvas cana = new CCanvas(this);
			cana.SetSurface(g);
			cana.SetPenColor(Globals.COLOR_LIGHTGRAY);

			for ( int i=0; i<12;i++ )
			{		
				// Angles start at 270 degrees, which is straight up in screen coordinates, and
				// step 30 degrees clockwise, so i = 0 is the top circle.
				x = cx + (int)( r * 0.8 * Math.Cos((30 * (i + 9)) * 2 * Math.PI / 360));  
				y = cy + (int)( r * 0.8 * Math.Sin((30 * (i + 9)) * 2 * Math.PI / 360));  
				if (0==i)
				{
					cana.SetBrushColor(color);
				}
				else
				{
					cana.SetBrushColor(Globals.COLOR_TRANSPARENT);
				}
				cana.Ellipse(x - dr, y - dr, x + dr, y + dr);
			}
			//draw pen lines
			m_canvas.SetPenColor(Globals.COLOR_LIGHTGRAY);
			m_canvas.SetBrushColor(Globals.COLOR_TRANSPARENT);

			InitPlane();
			base.OnPaint(m_canvas.GetSurface());
			// The same rectangle is reused for the bar column: the right quarter, shrunk by 4
			// pixels on each side.
			rcRound.SetRect(rcRound.Right, Bounds.Top, Bounds.Right, Bounds.Bottom);
			rcRound.InflateRect(-4,-4);
			// Each of the five rows is a fifth of the height, and each bar fills 80% of its row,
			// centred by moving the top down by half the leftover gap. Bars get narrower by 7% of
			// the column width for each step away from the middle row.
			float	fsz = rcRound.Height / 5f;
			int		sz	= (int)(fsz * 0.8f);
			m_canvas.SetPenColor(Globals.COLOR_LIGHTGRAY);
			int on = 1;
			rcRound.Top += (int)((fsz - sz) / 2f);
			for (int i=0; i<5; i++)
			{
				if (on == i)
					m_canvas.SetBrushColor(color);
				else
					m_canvas.SetBrushColor(Globals.COLOR_TRANSPARENT);
				int diffx;
				if (i<=2)
				{
					diffx = (int)((2-i)*0.07 * rcRound.Width);
					rcTriangle.SetRect(  rcRound.Left + diffx, rcRound.Top + (int)( i*fsz), rcRound.Right-diffx, rcRound.Top + (int)( i*fsz + sz ) );
				}
				else
				{
					diffx = (int)((i-2)*0.07 * rcRound.Width);
					rcTriangle.SetRect(  rcRound.Left + diffx, rcRound.Top + (int)( i*fsz), rcRound.Right-diffx, rcRound.Top + (int)( i*fsz + sz ) );
				}
				if ( i == 2 )
				{
					cx = rcTriangle.Left + (rcTriangle.Width >> 1);
					cy = rcTriangle.Top + (rcTriangle.Height >> 1);
					m_canvas.Rectangle( rcTriangle.ToRectangle() );
					m_canvas.MoveTo( rcTriangle.Left+2, cy );
					m_canvas.LineTo( rcTriangle.Right-3, cy );
					m_canvas.MoveTo( cx, cy+1 );
					m_canvas.LineTo( cx, cy-3 );
				}
				else
					m_canvas.Rectangle(rcTriangle.ToRectangle());
			}
			// Restores the colors saved at the start so the next paint starts from the same canvas
			// state.
			m_canvas.SetBrushColor(oldBrush);
			m_canvas.SetPenColor(oldPen);
		}

		public override void ReadXml(XmlReader reader)
		{
			reader.MoveToContent();

			ReadBaseAttr(reader);
			ReadColorAttr(reader);
		}

		public override void WriteXml(XmlWriter writer)
		{
			writer.WriteStartElement("pflausym");

			WriteBaseAttr(writer);
			WriteColorAttr(writer);

			writer.WriteEndElement();
		}

		protected internal override GalveDex.Symbols.Base.Style GetParentStyle()
		{
			return ParentPage.SingleStyle;
		}

		public override string ToString()
		{
			return "Flarm";
		}
	}
}
