using System;
using System.Drawing;

using GalveDex.Core;
using GalveDex.XML.Structure.Base;

namespace GalveDex.Symbols.Base
{
	/// <summary>
	/// Symbol drawn as one polygon. The outline is given as flat x,y pairs around the origin with
	/// y pointing up; it is scaled to fit the symbol, turned by Angle (degrees, clockwise) and
	/// recomputed whenever the symbol moves or changes size.
	/// </summary>
	[Serializable]
	public abstract class PolySym : NavSym
	{
		private short[] shape;
		private Point[] points;
		private int angle;

		protected PolySym(PageBase parentPage, bool useParentStyle, int w, int h)
			: base(parentPage, useParentStyle, 0, 0, w, h)
		{
		}

		/// <summary>
		/// Rotation of the outline in degrees, clockwise.
		/// </summary>
		public int Angle
		{
			get { return angle; }
			set
			{
				angle = value;
				CalcPoints(angle, 1);
				Invalidate();
			}
		}

		/// <summary>
		/// Sets the outline (x,y pairs) and places it in the symbol.
		/// </summary>
		protected void SetPoints(short[] flatXY)
		{
			shape = flatXY;
			CalcPoints(angle, 1);
		}

		/// <summary>
		/// Places the outline, turned by angle degrees, in the centre of target (the symbol's
		/// bounds when null), so that it fills factor times the shorter side of target.
		/// </summary>
		/// <returns>The square of that size around the centre in which the outline lies</returns>
		protected CRect CalcPoints(int angle, double factor, Rectangle? target = null)
		{
			Rectangle rc = target ?? Bounds;
			int cx = rc.Left + rc.Width / 2;
			int cy = rc.Top + rc.Height / 2;
			double half = Math.Min(rc.Width, rc.Height) * factor / 2;
			CRect box = new CRect((int)Math.Round(cx - half), (int)Math.Round(cy - half), (int)Math.Round(cx + half), (int)Math.Round(cy + half));

			if (shape == null)
				return box;

			// The outline's farthest point from the origin touches the edge of the box at any angle.
			double radius = 0;
			for (int i = 0; i + 1 < shape.Length; i += 2)
				radius = Math.Max(radius, Math.Sqrt(shape[i] * shape[i] + shape[i + 1] * shape[i + 1]));
			double scale = radius > 0 ? half / radius : 0;
			double sin = Math.Sin(angle * Math.PI / 180);
			double cos = Math.Cos(angle * Math.PI / 180);

			points = new Point[shape.Length / 2];
			for (int i = 0; i < points.Length; i++)
			{
				double x = shape[2 * i];
				double y = shape[2 * i + 1];
				points[i] = new Point((int)Math.Round(cx + (x * cos + y * sin) * scale),
					(int)Math.Round(cy - (y * cos - x * sin) * scale));
			}
			return box;
		}

		protected override void OnSizeChanged(EventArgs e)
		{
			CalcPoints(angle, 1);
			base.OnSizeChanged(e);
		}

		protected override void OnLocationChanged(EventArgs e)
		{
			CalcPoints(angle, 1);
			base.OnLocationChanged(e);
		}

		/// <summary>
		/// Draws the outline with the canvas brush and pen.
		/// </summary>
		protected override void OnPaint(Graphics g)
		{
			m_canvas.SetSurface(g);
			if (points != null)
				m_canvas.Polygon(points);
		}
	}
}
