using System;
using System.Drawing;
using GalveDex.GUI.Drawing;

namespace GalveDex.Symbols
{
	/// <summary>
	/// A gauge pointer. A Prepare method builds the outline for the current size and shape, and it
	/// is kept until Refresh or a new Shape asks for another. Scale (in %) and Offset are applied
	/// when drawing.
	/// </summary>
	[Serializable]
	public class GaugePointer
	{
		public Color fill = Color.White;
		public Color outline = Color.Black;
		public bool filled = true;

		private GaugePointerShape m_shape = GaugePointerShape.Long;
		private PointF[] m_points = null;

		/// <summary>
		/// Setting the shape, even to the same value, asks for a new Prepare.
		/// </summary>
		public GaugePointerShape Shape
		{
			get { return m_shape; }
			set { m_shape = value; Refresh(); }
		}

		/// <summary>Distance in pixels of a rotated pointer's base from the center.</summary>
		public short Offset { get; set; } = 0;

		/// <summary>Size of the pointer in percent of the prepared size.</summary>
		public short Scale { get; set; } = 100;

		public bool NeedsPrepare()
		{
			return m_points == null;
		}

		public void Refresh()
		{
			m_points = null;
		}

		/// <summary>
		/// Builds a pointer of length r for rotation around its base at (0, 0). Unrotated it points
		/// down; bar shapes are drawn as Long.
		/// </summary>
		public void PrepareForRotation(int r)
		{
			float l = r, w = Math.Max(1.5f, r / 16f);
			switch (m_shape)
			{
				case GaugePointerShape.Obelisk:
					m_points = new PointF[] { new PointF(-2 * w, 0), new PointF(-w, l * 0.85f), new PointF(0, l), new PointF(w, l * 0.85f), new PointF(2 * w, 0) };
					break;
				case GaugePointerShape.Deltoid:
					m_points = new PointF[] { new PointF(0, 0), new PointF(-2.5f * w, l / 3), new PointF(0, l), new PointF(2.5f * w, l / 3) };
					break;
				case GaugePointerShape.Arrow:
					m_points = new PointF[] { new PointF(-w / 2, 0), new PointF(-w / 2, l * 0.7f), new PointF(-2 * w, l * 0.7f), new PointF(0, l),
						new PointF(2 * w, l * 0.7f), new PointF(w / 2, l * 0.7f), new PointF(w / 2, 0) };
					break;
				default:
					m_points = new PointF[] { new PointF(-w / 2, 0), new PointF(-w / 2, l - w), new PointF(0, l), new PointF(w / 2, l - w), new PointF(w / 2, 0) };
					break;
			}
		}

		/// <summary>
		/// Builds a pointer for a horizontal bar of width w, centered on its value point.
		/// </summary>
		public void PrepareForHorizontal(int w)
		{
			m_points = BarShape(w);
		}

		/// <summary>
		/// Builds a pointer for a vertical bar of width w: the horizontal one turned, so the lower
		/// side becomes the right side.
		/// </summary>
		public void PrepareForVertical(int w)
		{
			PointF[] pts = BarShape(w);
			for (int i = 0; i < pts.Length; i++)
				pts[i] = new PointF(pts[i].Y, pts[i].X);
			m_points = pts;
		}

		/// <summary>
		/// Shape across a horizontal bar of width w, with y across the bar; arc shapes are drawn as
		/// Rectangle.
		/// </summary>
		private PointF[] BarShape(int w)
		{
			float h = w / 2f, q = Math.Max(1.5f, w / 4f);
			switch (m_shape)
			{
				case GaugePointerShape.LowerTriangle:
					return new PointF[] { new PointF(0, h), new PointF(q, h + 2 * q), new PointF(-q, h + 2 * q) };
				case GaugePointerShape.UpperTriangle:
					return new PointF[] { new PointF(0, -h), new PointF(q, -h - 2 * q), new PointF(-q, -h - 2 * q) };
				case GaugePointerShape.House:
					return new PointF[] { new PointF(0, -h - 2), new PointF(q, -h - 2 + q), new PointF(q, h + 2), new PointF(-q, h + 2), new PointF(-q, -h - 2 + q) };
				default:
					float s = Math.Max(1.5f, w / 8f);
					return new PointF[] { new PointF(-s, -h - 2), new PointF(s, -h - 2), new PointF(s, h + 2), new PointF(-s, h + 2) };
			}
		}

		/// <summary>
		/// Draws the prepared pointer around center, turned clockwise by deg and moved out by
		/// Offset.
		/// </summary>
		public void DrawRotated(ref CCanvas cnv, Point center, float deg)
		{
			if (m_points == null)
				return;
			double a = deg * CCanvas.DEG2RAD, sin = Math.Sin(a), cos = Math.Cos(a);
			float f = Scale / 100f;
			Point[] pts = new Point[m_points.Length];
			for (int i = 0; i < pts.Length; i++)
			{
				double x = m_points[i].X * f, y = m_points[i].Y * f + Offset;
				pts[i] = new Point(center.X + (int)Math.Round(x * cos - y * sin), center.Y + (int)Math.Round(x * sin + y * cos));
			}
			Draw(cnv, pts);
		}

		/// <summary>
		/// Draws the prepared pointer with its origin at pt.
		/// </summary>
		public void DrawMoved(ref CCanvas cnv, Point pt)
		{
			if (m_points == null)
				return;
			float f = Scale / 100f;
			Point[] pts = new Point[m_points.Length];
			for (int i = 0; i < pts.Length; i++)
				pts[i] = new Point(pt.X + (int)Math.Round(m_points[i].X * f), pt.Y + (int)Math.Round(m_points[i].Y * f));
			Draw(cnv, pts);
		}

		private void Draw(CCanvas cnv, Point[] pts)
		{
			Color oldPen = cnv.GetPenColor(), oldBrush = cnv.GetBrushColor();
			cnv.SetBrushColor(filled ? fill : Color.Transparent);
			cnv.SetPenColor(outline);
			cnv.Polygon(pts);
			cnv.SetPenColor(oldPen);
			cnv.SetBrushColor(oldBrush);
		}
	}
}
