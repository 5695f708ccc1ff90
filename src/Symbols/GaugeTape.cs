using System;
using System.Drawing;
using System.Collections.Generic;
using GalveDex.Core;
using GalveDex.GUI.Drawing;
using GalveDex.GUI.Editors.RangeFormatEditor;

namespace GalveDex.Symbols
{
	#region TapeProperties

	/// <summary>
	/// Look of a range tape: its width in pixels, shading and rounded ends.
	/// </summary>
	[Serializable]
	public struct TapeProperties
	{
		public ushort width;
		public bool shaded;
		/// <summary>Rounded end at the scale start (the minimum).</summary>
		public bool startCap;
		/// <summary>Rounded end at the scale end (the maximum).</summary>
		public bool endCap;
	}

	#endregion

	#region Placement

	/// <summary>
	/// Where an arc tape lies: the circle center relative to the drawing rectangle and the tape's
	/// outer radius.
	/// </summary>
	[Serializable]
	public struct sArcTapePlacementInfo
	{
		public int x, y, r;
	}

	/// <summary>
	/// Where a vertical bar tape lies, relative to the drawing rectangle: the bar's center line x,
	/// the scale end (maximum) at y0 and the scale start (minimum) at y1.
	/// </summary>
	[Serializable]
	public struct sVBarTapePlacementInfo
	{
		public int x, y0, y1;
	}

	#endregion

	#region GaugeTape

	/// <summary>
	/// A coloured range tape drawn along an arc or a vertical bar. The rendered image is kept until
	/// the tape or its placement changes, or ForceRedraw drops it.
	/// </summary>
	[Serializable]
	public class GaugeTape
	{
		private TapeProperties m_props;
		private List<FilledRange> m_ranges = new List<FilledRange>();

		[NonSerialized] private Bitmap m_image = null;
		/// <summary>Parameters the cached image was rendered with.</summary>
		private int m_imageA, m_imageB, m_imageC;
		private Color m_imageBorder;

		public List<FilledRange> Ranges
		{
			get { return m_ranges; }
			set { m_ranges = value; ForceRedraw(); }
		}

		public bool Shaded { get { return m_props.shaded; } set { m_props.shaded = value; ForceRedraw(); } }
		public bool StartCap { get { return m_props.startCap; } set { m_props.startCap = value; ForceRedraw(); } }
		public bool EndCap { get { return m_props.endCap; } set { m_props.endCap = value; ForceRedraw(); } }
		public ushort Width { get { return m_props.width; } set { m_props.width = value; ForceRedraw(); } }

		/// <summary>
		/// Drops the cached image, so the next draw renders the ranges again.
		/// </summary>
		public void ForceRedraw()
		{
			m_image = null;
		}

		private bool IsCached(int a, int b, int c, Color border)
		{
			if (m_image != null && m_imageA == a && m_imageB == b && m_imageC == c && m_imageBorder == border)
				return true;
			m_imageA = a; m_imageB = b; m_imageC = c; m_imageBorder = border;
			return false;
		}

		/// <summary>
		/// Draws the tape along an arc from start over range degrees (0° up, clockwise), outlined
		/// with the canvas pen. Without a placement, the arc is fitted into rc.
		/// </summary>
		public sArcTapePlacementInfo DrawArc(ref CCanvas cnv, CRect rc, int start, int range, sArcTapePlacementInfo? place)
		{
			sArcTapePlacementInfo info = place ?? FitArc(rc, start, range);
			Color border = cnv.GetPenColor();

			if (!IsCached(info.r, start, range, border))
				m_image = TapeRenderer.DrawArc(m_ranges, m_props, info.r, start, range, border);
			if (m_image != null)
				cnv.GetSurface().DrawImage(m_image, rc.Left + info.x - info.r, rc.Top + info.y - info.r, m_image.Width, m_image.Height);
			return info;
		}

		/// <summary>
		/// Fits the arc and the circle center into rc less half the tape width on each side.
		/// </summary>
		private sArcTapePlacementInfo FitArc(CRect rc, int start, int range)
		{
			int a = Math.Min(start, start + range), b = Math.Max(start, start + range);
			// The extent starts with the circle center, then takes the ends and every axis the arc
			// crosses. A point at angle t lies at (sin t, -cos t).
			double minX = 0, maxX = 0, minY = 0, maxY = 0;
			List<double> angles = new List<double> { a, b };
			for (int q = (int)Math.Ceiling(a / 90.0); q * 90 < b; q++)
				angles.Add(q * 90);
			foreach (double t in angles)
			{
				double px = Math.Sin(t * CCanvas.DEG2RAD), py = -Math.Cos(t * CCanvas.DEG2RAD);
				minX = Math.Min(minX, px); maxX = Math.Max(maxX, px);
				minY = Math.Min(minY, py); maxY = Math.Max(maxY, py);
			}

			double half = m_props.width / 2.0;
			double w = rc.Width - 2 * half, h = rc.Height - 2 * half;
			double d = Math.Min(maxX > minX ? w / (maxX - minX) : double.MaxValue, maxY > minY ? h / (maxY - minY) : double.MaxValue);
			if (d < 0 || d == double.MaxValue)
				d = 0;

			sArcTapePlacementInfo info;
			info.x = (int)Math.Round(half + (w - (maxX - minX) * d) / 2 - minX * d);
			info.y = (int)Math.Round(half + (h - (maxY - minY) * d) / 2 - minY * d);
			info.r = (int)Math.Round(d + half);
			return info;
		}

		/// <summary>
		/// Draws the tape as a vertical bar centered in rc, the minimum at the bottom, outlined with
		/// the canvas pen.
		/// </summary>
		public sVBarTapePlacementInfo DrawVBar(CCanvas cnv, CRect rc)
		{
			int half = m_props.width / 2;
			int startCap = m_props.startCap ? half : 0, endCap = m_props.endCap ? half : 0;
			// One pixel is kept free at the top and the bottom.
			int length = rc.Height - 2 - startCap - endCap;
			int top = (rc.Height - (length + startCap + endCap)) / 2;

			sVBarTapePlacementInfo info;
			info.x = rc.Width / 2;
			info.y0 = top + endCap;
			info.y1 = info.y0 + length;

			Color border = cnv.GetPenColor();
			if (!IsCached(length, 0, 0, border))
				m_image = TapeRenderer.DrawBar(m_ranges, m_props, length, false);
			if (m_image == null)
				return info;

			int left = rc.Left + info.x - m_image.Width / 2;
			cnv.GetSurface().DrawImage(m_image, left, rc.Top + top, m_image.Width, m_image.Height);

			// outline
			int right = left + m_image.Width - 1;
			int y0 = rc.Top + info.y0, y1 = rc.Top + info.y1;
			float cx = (left + right) / 2f;
			cnv.MoveTo(left, y0);
			cnv.LineTo(left, y1);
			if (m_props.startCap)
			{
				cnv.Arc(cx, y1, cx - left, (float)(Math.PI / 2), (float)(Math.PI * 3 / 2));
				cnv.MoveTo(right, y1);
			}
			else
				cnv.LineTo(right, y1);
			cnv.LineTo(right, y0);
			if (m_props.endCap)
				cnv.Arc(cx, y0, cx - left, (float)(-Math.PI / 2), (float)(Math.PI / 2));
			else
				cnv.LineTo(left, y0);
			return info;
		}
	}

	#endregion
}
