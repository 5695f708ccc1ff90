/*
 * Renders gauge tapes into bitmaps: a straight bar or a ring arc, split into coloured value
 * ranges, with optional rounded end caps, optional shading and, for arcs, an outline. The shade
 * helpers turn each row's or column's relative position across the tape into a byte pair in
 * SHADE_MASK and blend the base colour with it. DrawBar calls these helpers, while DrawArc repeats
 * the same lookup per pixel. Ranges are read in list order, and the first range's min and the last
 * range's max bound the scale. A small serializable class converts values linearly to and from
 * pointer and text units.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using GalveDex.Core;
using GalveDex.GUI.Editors;
using RangeFormatEditor = GalveDex.GUI.Editors.RangeFormatEditor;

namespace GalveDex.Symbols
{
	#region TapeRenderer
	public class TapeRenderer
	{
		/// <summary>
		/// Read as byte pairs: the even entry m gives a fraction f = m/255 that scales the odd
		/// entry, which is added to each channel, while the colour keeps 1-f of itself. DrawArc
		/// reads each pair in swapped order.
		/// </summary>
		protected static byte[] SHADE_MASK = new byte[128]
		{
			74, 255, 70, 255, 66, 255, 61, 255, 57, 255, 53, 255, 49, 255, 44, 255,
			40, 255, 38, 255, 36, 255, 36, 249, 35, 249, 34, 242, 33, 241, 32, 234, 
			32, 227, 31, 226, 31, 218, 29, 216, 29, 207, 29, 198, 27, 195, 26, 192, 
			26, 183, 27, 175, 26, 173, 26, 165, 25, 161, 26, 153, 26, 145, 26, 142, 
			26, 134, 25, 131, 26, 124, 25, 119, 25, 111, 25, 107, 25, 99, 26, 92, 
			25, 88, 25, 81, 25, 76, 25, 67, 25, 60, 26, 53, 26, 46, 28, 38, 
			28, 32, 29, 27, 29, 18, 30, 13, 31, 7, 31, 2, 32, 0, 34, 0, 
			35, 0, 36, 0, 38, 0, 42, 0, 50, 0, 57, 0, 65, 0, 72, 0
		};
		/// <summary>
		/// Number of byte pairs in SHADE_MASK, so pair indices run from 0 to 63.
		/// </summary>
		protected const int SHADE_MASK_LENGTH = 64;

		/// <summary>Draw vertical tape shade to sur in rect</summary>
		public static void DrawVerticalShade(Graphics sur, CRect rc, Color color)
		{
			// DrawLine includes its end point, so trimming Right makes each line cover Left
			// through Right-1.
			rc.Right--;
			int tup = rc.Height;
			for(int i=0; i < tup; i++)
			{
				// Maps row i to a pair index. For example, with tup=10 and i=5, 0.5*63=31.5
				// truncates to 31, giving index 62; because i<tup, the index never exceeds 124.
				int mi = (int)((i / (float)tup) * (SHADE_MASK_LENGTH-1)) * 2;
				byte m = SHADE_MASK[mi];
				float f = m/255f;
				// With m=255 the colour is dropped and the odd byte is added in full; with m=0 the
				// colour is kept and nothing is added.
				byte a = (byte)(SHADE_MASK[mi + 1] * f);
				f = 1-f;
				// Alpha is taken unchanged from color, and each row is a one-pixel horizontal
				// line.
				sur.DrawLine(new Pen(Color.FromArgb(color.A, (byte)(color.R * f) + a, (byte)(color.G * f) + a, (byte)(color.B * f) + a)),
					new Point(rc.Left, rc.Top + i), new Point(rc.Right, rc.Top + i));
			}
		}

		/// <summary>Draw vertical tape shade to sur in rect. Allocates brush instead of using pens.</summary>
		public static void DrawVerticalShade(Graphics sur, int x, int y0, int y1, Color color)
		{
			// Applies the same blend down a single column x, from y0 to y1-1, using one 1x1 fill
			// per pixel; if y1<=y0 nothing is drawn.
			int tup = y1 - y0;
			for(int i=0; i < tup; i++)
			{
				int mi = (int)((i / (float)tup) * (SHADE_MASK_LENGTH-1)) * 2;
				byte m = SHADE_MASK[mi];
				float f = m/255f;
				byte a = (byte)(SHADE_MASK[mi + 1] * f);
				f = 1 - f;
				sur.FillRectangle(new SolidBrush(Color.FromArgb(color.A, (byte)(color.R * f) + a, (byte)(color.G * f) + a, (byte)(color.B * f) + a)),
					x, y0 + i, 1, 1);
			}
		}

		/// <summary>Draw horizontal tape shade to sur in rect</summary>
		public static void DrawHorizontalShade(Graphics sur, CRect rc, Color color)
		{
			rc.Bottom--;
			// Here the shade runs along the width, and each column is drawn as a vertical line.
			int tup = rc.Width;
			for(int i=0; i < tup; i++)
			{
				int mi = (int)((i / (float)tup) * (SHADE_MASK_LENGTH-1)) * 2;
				byte m = SHADE_MASK[mi];
				float f = m/255f;
				byte a = (byte)(SHADE_MASK[mi + 1] * f);
				f = 1 - f;
				sur.DrawLine(new Pen(Color.FromArgb(color.A, (byte)(color.R * f) + a, (byte)(color.G * f) + a, (byte)(color.B * f) + a)),
					new Point(rc.Left + i, rc.Top), new Point(rc.Left + i, rc.Bottom));
			}
		}
		
		/// <summary>Draw horizontal tape shade to sur in rect. Allocates brush instead of using pens.</summary>
		public static void DrawHorizontalShade(Graphics sur, int x0, int x1, int y, Color color)
		{
			// Applies the same blend along a single row y, from x0 to x1-1; if x1<=x0 nothing is
			// drawn.
			int tup = x1 - x0;
			for(int i=0; i < tup; i++)
			{
				int mi = (int)((i / (float)tup) * (SHADE_MASK_LENGTH-1)) * 2;
				byte m = SHADE_MASK[mi];
				float f = m/255f;
				byte a = (byte)(SHADE_MASK[mi + 1] * f);
				f = 1 - f;
				sur.FillRectangle(new SolidBrush(Color.FromArgb(color.A, (byte)(color.R * f) + a, (byte)(color.G * f) + a, (byte)(color.B * f) + a)),
					x0 + i, y, 1, 1);
			}
		}

		/// <summary>
		/// Builds a horizontal bar whose length plus caps is the bitmap width and whose tape.width
		/// is its height. Returns null for a zero width or length, an empty list, or a scale that
		/// does not increase.
		/// </summary>
		public static Bitmap DrawBar(List<RangeFormatEditor.FilledRange> ranges, TapeProperties tape, int length, bool horizontal)
		{
			if(tape.width < 1 || length < 1 || ranges.Count < 1)
				return null;

			float scaleStart = ranges[0].min;
			float scaleEnd = ranges[ranges.Count - 1].max;
			float range = scaleEnd - scaleStart;
			if(range <= 0)
				return null;

			// Gives pixels per value unit. For example, ranges spanning 0..200 with length 100
			// give scale 0.5, so a range 50..120 fills x 25..60 before the offset.
			float scale = length / range;
			int capRadius = tape.width / 2;
			// Each enabled cap adds capRadius pixels. For example, width 10 with both caps and
			// length 100 gives a bar drawn from x=5 to 105 in a bitmap 110 wide.
			int offsetStart = Convert.ToInt32(tape.startCap) * capRadius;
			int offsetEnd = offsetStart + length;
			int totalLength = offsetEnd + Convert.ToInt32(tape.endCap) * capRadius;
			Bitmap map = new Bitmap(totalLength, tape.width);
			GalveDex.GUI.Drawing.CCanvas sur = new GalveDex.GUI.Drawing.CCanvas(null);
			sur.SetSurface(System.Drawing.Graphics.FromImage(map));

			for(int i=0; i < ranges.Count; i++)
			{
				RangeFormatEditor.FilledRange range2 = ranges[i];
				int start = (int)Math.Round((range2.min - scaleStart) * scale);
				int end = (int)Math.Round((range2.max - scaleStart) * scale);
				// Ranges whose max maps below their min are skipped. Later ranges paint over
				// earlier ones where they overlap.
				if(end < start)
					continue;

				CRect rc;
				if(tape.shaded)
				{
					rc = new CRect(start + offsetStart, 0, end + offsetStart, tape.width);
					// Shades row by row, so the gradient runs across the tape's thickness and
					// stays constant along its length.
					DrawVerticalShade(Graphics.FromImage(map), rc, range2.color);
				}
				else
				{
					rc = new CRect(offsetStart + start, 0, offsetStart + end, tape.width);
					sur.FillSolidRect(rc.ToRectangle(), range2.color);
				}
			}

			if(tape.startCap || tape.endCap)
			{
				// Caps take the colour of the first and the last range.
				Color colorTape1 = ranges[0].color;
				Color colorTape2 = ranges[ranges.Count-1].color;
				if(tape.shaded)
				{
					float center = tape.width / 2.0f;
					float radius2 = capRadius*capRadius;
					if(tape.startCap)
					{
						// Column x pixels outside the bar gets a shaded span of half-height h =
						// sqrt(r²-x²) around the centre line, tracing a half disc. For example,
						// with capRadius 5 and x=3, h=4, so the span runs from y 1 to 9.
						for(int x=1; x < capRadius; x++)
						{
							float h = (float)Math.Sqrt(radius2 - x * x);
							DrawVerticalShade(Graphics.FromImage(map), offsetStart-x, (int)Math.Round(center-h), (int)Math.Round(center+h), colorTape1);
						}
					}
					if(tape.endCap)
					{
						for(int x=1; x < capRadius; x++)
						{
							float h = (float)Math.Sqrt(radius2 - x * x);
							// Mirrors the start cap, beginning at column offsetEnd.
							DrawVerticalShade(Graphics.FromImage(map), offsetEnd+x-1, (int)Math.Round(center-h), (int)Math.Round(center+h), colorTape2);
						}
					}
				}
				else
				{
					Graphics surface = sur.GetSurface();
					// The clip confines each ellipse to the half lying outside the bar; it is
					// restored afterwards so later drawing on this surface is not clipped.
					Region oldClip = surface.Clip;

					if(tape.startCap)
					{
						surface.Clip = new Region(new Rectangle(offsetStart-capRadius, 0, capRadius, tape.width));
						sur.SetPenColor(Globals.COLOR_TRANSPARENT);
						sur.SetBrushColor(colorTape1);
						sur.Ellipse(offsetStart-capRadius, 0, offsetStart + (tape.width-capRadius), tape.width);
					}
					if(tape.endCap)
					{
						surface.Clip = new Region(new Rectangle(offsetEnd, 0, capRadius, tape.width));
						sur.SetPenColor(Globals.COLOR_TRANSPARENT);
						sur.SetBrushColor(colorTape2);
						sur.Ellipse(offsetEnd-(tape.width-capRadius), 0, offsetEnd+capRadius, tape.width);
					}

					surface.Clip = oldClip;
				}
			}

			// Rotating 270° clockwise moves the bar's start to the bottom edge.
			if(!horizontal)
				map.RotateFlip(RotateFlipType.Rotate270FlipNone);

			return map;
		}

		/// <summary>
		/// Draws into a square bitmap 2*maxRadius+1 wide, centred at (maxRadius, maxRadius); the
		/// ring lies between innerRadius and maxRadius. Returns null for no ranges, a zero angle,
		/// maxRadius below 2, zero width or an empty value span.
		/// </summary>
		public static Bitmap DrawArc(List<RangeFormatEditor.FilledRange> ranges, TapeProperties tape, int maxRadius, int angleStart, int angle, Color border)
		{
			if(ranges.Count < 1 || angle == 0 || maxRadius < 2 || tape.width == 0)
				return null;

			float startVal = ranges[0].min;
			float endVal = ranges[ranges.Count - 1].max;
			float rangeVal = endVal - startVal;
			if(rangeVal == 0)
				return null;
			
			int endAngle = angleStart + angle;
			// Clamped to at least 1. For example, maxRadius 50 and width 10 give innerRadius 40,
			// capCenter 45 and capRadius 5.
			int innerRadius = Math.Max(maxRadius - tape.width, 1);
			float capCenter = (maxRadius + innerRadius) / 2.0f;
			float capRadius = (maxRadius - innerRadius) / 2.0f;

			int radius = maxRadius;
			int r2 = radius*2+1;
			Bitmap arcMap = new Bitmap(r2, r2);
			GalveDex.GUI.Drawing.CCanvas sur = new GalveDex.GUI.Drawing.CCanvas(null);
			sur.SetSurface(System.Drawing.Graphics.FromImage(arcMap));
			Point center = new Point(radius, radius);

			sur.SetPenColor(Color.Transparent);

			double startAngle = angleStart * (Math.PI/180);
			double endAngleR = endAngle * (Math.PI/180);
			double startSin = Math.Sin(startAngle);
			// The direction (sin, -cos) puts 0° pointing up in image coordinates and 90° pointing
			// right, so angles run clockwise from the top.
			double startCos = -Math.Cos(startAngle);
			double stopSin = Math.Sin(endAngleR);
			double stopCos = -Math.Cos(endAngleR);

			// Caps are discs centred on the mid-radius at each end angle. They are drawn first, so
			// the range polygons paint over the half inside the arc.
			if(tape.startCap)
			{
				PointF t = new PointF((float)(startSin*capCenter), (float)(startCos*capCenter));
				sur.SetBrushColor(ranges[0].color);
				sur.Ellipse((int)Math.Round(center.X+t.X-capRadius), (int)Math.Round(center.Y+t.Y-capRadius), 
					(int)Math.Round(center.X+t.X+capRadius), (int)Math.Round(center.Y+t.Y+capRadius));
			}
			if(tape.endCap)
			{
				PointF t = new PointF((float)(stopSin*capCenter), (float)(stopCos*capCenter));
				sur.SetBrushColor(ranges[ranges.Count-1].color);
				sur.Ellipse((int)Math.Round(center.X+t.X-capRadius), (int)Math.Round(center.Y+t.Y-capRadius), 
					(int)Math.Round(center.X+t.X+capRadius), (int)Math.Round(center.Y+t.Y+capRadius));
			}

			// draw tape arcs into canvas.
			float scale = (float)angle / rangeVal;
			// Gives an angular step of about two pixels along the outer edge; the inner edge uses
			// its own radius for similar spacing.
			double step = 2.0 / radius;
			double stepThin = 2.0 / innerRadius;
			sur.SetPenColor(Color.Transparent);
			for(int i=0; i < ranges.Count; i++)
			{
				RangeFormatEditor.FilledRange range = ranges[i];
				// Fully transparent ranges are skipped, leaving gaps.
				if(range.color.A == 0)
					continue;

				float start = (range.min-startVal) * scale + angleStart;
				// This equals (max-startVal)*scale+angleStart, because (endVal-startVal)*scale is
				// angle. For example, values 0..100 over 270° starting at 225 map the range
				// 50..100 to 360..495.
				float end = (range.max-endVal) * scale + endAngle;
				// Adding 180° compensates for the (-sin, cos) used below, which is (sin, -cos)
				// turned by a half turn, so the polygons share the caps' convention.
				double a, a1 = (Math.Min(start, end) + 180) * (Math.PI / 180), a2 = (Math.Max(start, end)+180) * (Math.PI / 180);
				List<Point> points = new List<Point>();
				// Traces the outer edge forward, then the inner edge back, closing the ring
				// segment. The explicit endpoints cover the case where the steps do not land
				// exactly on a2 or a1.
				for(double a0 = a1; a0 < a2; a0 += step)
					points.Add(new Point((int)(-Math.Round(Math.Sin(a0) * radius))+center.X, (int)Math.Round(Math.Cos(a0) * radius)+center.Y));
				points.Add(new Point((int)(-Math.Round(Math.Sin(a2) * radius))+center.X, (int)Math.Round(Math.Cos(a2) * radius)+center.Y));
				for(a = a2; a > a1; a -= stepThin)
					points.Add(new Point((int)(-Math.Round(Math.Sin(a) * innerRadius))+center.X, (int)Math.Round(Math.Cos(a) * innerRadius)+center.Y));
				points.Add(new Point((int)(-Math.Round(Math.Sin(a1) * innerRadius))+center.X, (int)Math.Round(Math.Cos(a1) * innerRadius)+center.Y));

				sur.SetBrushColor(range.color);
				sur.Polygon(points.ToArray());
			}

			// apply shading
			if(tape.shaded)
			{
				// Converts each pixel's distance from the centre into r, which runs from 0 at the
				// inner edge to 1 at the outer edge. Pixels with r outside that range are cleared.
				for(int y=0; y < r2; y++)
					for(int x=0; x < r2; x++)
					{
						Color c1 = arcMap.GetPixel(x, y);
						if(c1.A == 0)
							continue;

						int ax = x - center.X, ay = y - center.Y;
						float r = (float)((Math.Sqrt(ax*ax + ay*ay) - innerRadius) / tape.width);
						if(r < 0 || r > 1)
						{
							arcMap.SetPixel(x, y, Color.Transparent);
							continue;
						}

						// Here r=1 reaches pair 63, at index 126. For example, r=0.5 gives pair
						// 31, at index 62.
						int si = (int)(r * (SHADE_MASK_LENGTH-1)) * 2;
						byte m = SHADE_MASK[si+1], a = SHADE_MASK[si]; // values swap places
						float ma = a/255.0f * m, m2 = 1 - a/255.0f;
						// The three-argument FromArgb yields an opaque colour, so shaded pixels
						// lose their original alpha.
						arcMap.SetPixel(x, y, Color.FromArgb((byte)(m2 * c1.R + ma), (byte)(m2*c1.G+ma), (byte)(m2*c1.B+ma)));
					}
			}

			// The outline is drawn after shading so that the per-pixel pass cannot alter or clear
			// it.
			sur.SetPenColor(border); // outline
			sur.Arc(center.X, center.Y, innerRadius, angleStart * (float)(Math.PI/180), endAngle * (float)(Math.PI / 180));
			sur.Arc(center.X, center.Y, maxRadius, angleStart * (float)(Math.PI/180), endAngle * (float)(Math.PI / 180));
			// A half-turn whose sign is opposite to the sweep direction, used as the far angle of
			// each cap outline.
			double ccapRadius = angle < 0 ? Math.PI : -Math.PI;

			if(tape.startCap)
			{
				sur.Arc(center.X + (float)(startSin * capCenter), center.Y + (float)(startCos * capCenter), 
					Math.Max((maxRadius - innerRadius) / 2, 1), (float)(startAngle + ccapRadius), (float)startAngle);
			}
			else
			{
				// Without a cap, a straight radial line closes the end from the inner radius to
				// the outer radius.
				sur.MoveTo(center.X + (int)(startSin * innerRadius), center.Y + (int)(startCos * innerRadius));
				sur.LineTo(center.X + (int)(startSin * maxRadius), center.Y + (int)(startCos * maxRadius));
			}
			if(tape.endCap)
			{
				sur.Arc(center.X + (float)(stopSin * capCenter), center.Y + (float)(stopCos * capCenter), 
					Math.Max((maxRadius - innerRadius) / 2, 2), (float)(endAngleR - ccapRadius), (float)endAngleR);
			}
			else
			{
				sur.MoveTo(center.X + (int)(stopSin * innerRadius), center.Y + (int)(stopCos * innerRadius));
				sur.LineTo(center.X + (int)(stopSin * maxRadius), center.Y + (int)(stopCos * maxRadius));
			}

			return arcMap;
		}
	}
	#endregion

	#region Units

	/// <summary>
	/// Linear conversions whose From methods invert their To methods. For example, with pAdd 32 and
	/// pMul 1.8, ToPointerUnit(100) gives 212 and FromPointerUnit(212) gives 100. A multiplier of
	/// zero makes the From methods divide by zero, which for double yields infinity or NaN rather
	/// than throwing.
	/// </summary>
	[Serializable] internal class SGaugeUnit
	{
		public double pAdd = 0, pMul = 1;
		public double tAdd = 0, tMul = 1;
		public string str = "";

		public double ToPointerUnit(double val) { return pAdd + val * pMul; }
		public double ToTextUnit(double val){ return tAdd + val * tMul; }
		public double FromPointerUnit(double val) { return (val - pAdd) / pMul; }
		public double FromTextUnit(double val){ return (val - tAdd) / tMul; }
	}
	#endregion
}
