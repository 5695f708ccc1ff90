using System;
using System.Drawing;

namespace GalveDex.Core
{
	/// <summary>
	/// Rectangle given by its four edges (left, top, right, bottom). It is a value type: a copy
	/// can be changed without touching the original. The edges are independent and never
	/// normalised, so Width and Height may be zero or negative.
	/// </summary>
	[Serializable]
	public struct CRect
	{
		public int left;
		public int top;
		public int right;
		public int bottom;

		/// <summary>
		/// Creates a rectangle from its edges.
		/// </summary>
		public CRect(int l, int t, int r, int b)
		{
			left = l;
			top = t;
			right = r;
			bottom = b;
		}

		/// <summary>
		/// Creates a rectangle covering the given Rectangle.
		/// </summary>
		public CRect(Rectangle rc)
		{
			left = rc.Left;
			top = rc.Top;
			right = rc.Right;
			bottom = rc.Bottom;
		}

		public int Left
		{
			get { return left; }
			set { left = value; }
		}

		public int Top
		{
			get { return top; }
			set { top = value; }
		}

		public int Right
		{
			get { return right; }
			set { right = value; }
		}

		public int Bottom
		{
			get { return bottom; }
			set { bottom = value; }
		}

		public int Width
		{
			get { return right - left; }
		}

		public int Height
		{
			get { return bottom - top; }
		}

		public Size Size
		{
			get { return new Size(Width, Height); }
		}

		/// <summary>
		/// Converts to a Rectangle with the same edges.
		/// </summary>
		public Rectangle ToRectangle()
		{
			return Rectangle.FromLTRB(left, top, right, bottom);
		}

		/// <summary>
		/// Sets all four edges.
		/// </summary>
		public void SetRect(int l, int t, int r, int b)
		{
			left = l;
			top = t;
			right = r;
			bottom = b;
		}

		/// <summary>
		/// Moves the rectangle by dx, dy.
		/// </summary>
		public void OffsetRect(int dx, int dy)
		{
			left += dx;
			right += dx;
			top += dy;
			bottom += dy;
		}

		/// <summary>
		/// Widens the rectangle by dx on the left and right and by dy on the top and bottom.
		/// Negative values shrink it.
		/// </summary>
		public void InflateRect(int dx, int dy)
		{
			left -= dx;
			right += dx;
			top -= dy;
			bottom += dy;
		}

		/// <summary>
		/// Moves each edge outwards by its own amount (l, t, r, b).
		/// </summary>
		public void InflateRect(int l, int t, int r, int b)
		{
			left -= l;
			top -= t;
			right += r;
			bottom += b;
		}

		/// <summary>
		/// The middle point of the rectangle.
		/// </summary>
		public Point CenterPoint()
		{
			return new Point((left + right) / 2, (top + bottom) / 2);
		}
	}
}
