/*
 * Holds pen, brush, text and dash state and turns SDL/GDI-style drawing calls into System.Drawing
 * calls on one Graphics surface. SetSurface must supply that surface before Arc, Rectangle,
 * LineTo, the polygon and text calls, which use it directly. A Style can load colours, font size,
 * alignment and flags through SetStyle, and can optionally keep them in step through its
 * PropertyChanged event, which also repaints the owner. Rounded shapes are first built as a point
 * array by prepareRoundRectPoly and then filled or outlined by Polygon, Polyline or a gradient
 * brush. Text goes through GetFont, a mapping from flags to FontStyle and a GraphicsPath, and
 * static helpers at the end mix and grey colours.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

using GalveDex.Core;
using GalveDex.Core.Enums;
using GalveDex.Symbols.Base;
using Style = GalveDex.Symbols.Base.Style;

namespace GalveDex.GUI.Drawing
{
	/// <summary>
	/// Is a class to map SDL calls to found System.Drawing calls
	/// </summary>
	[Serializable]
	public class CCanvas
	{
		/// <summary>
		/// A graph to draw on (the PictureBox's Graph variable)
		/// </summary>
		[NonSerialized] protected Graphics m_surface = null;

		/// <summary>
		/// Arc takes its angles in radians and multiplies by RAD2DEG, because GDI+ arcs want
		/// degrees.
		/// </summary>
		public const double RAD2DEG = 180 / Math.PI;
		public const double DEG2RAD = Math.PI / 180;

		/// <summary>
		/// Width in pixels given to every Pen made here; Polygon also outlines when this exceeds 1,
		/// even if pen and brush colours match.
		/// </summary>
		protected internal float m_widthPen = 1f;

		// Pen color
		protected internal Color m_colorPen;
		/// <summary>
		/// A brush or pen whose alpha is 0 makes Rectangle and Polygon skip that fill or outline.
		/// </summary>
		protected internal Color m_colorBrush;
		protected internal Color m_colorFont;

		/// <summary>
		/// Kept beside the dash array so LineTo can draw a solid white or black line under
		/// WhiteDashed and BlackDashed.
		/// </summary>
		private ePenStyle m_patternPen;
		/// <summary>
		/// On/off run lengths in pixels closed by a 0 entry; null means a solid line.
		/// </summary>
		private byte[] m_dashPattern;

		/// <summary>
		/// Not serialized and may be null; GetFont builds it on first use.
		/// </summary>
		[NonSerialized] protected Font m_font;

		/// <summary>
		/// Used as a pixel size, since fonts here are made with GraphicsUnit.Pixel.
		/// </summary>
		protected internal int fontSize = 20;

		protected internal TextAlign m_align;
		protected internal FontFlags m_fflags;

		/// <summary>
		/// The style this canvas listens to; owner is invalidated whenever it changes.
		/// </summary>
		protected Style currentStyle = null;
		protected NavSym owner = null;

		/// <summary>
		/// Pen position set by MoveTo and moved to each LineTo end point.
		/// </summary>
		private int m_curx = 0;
		private int m_cury = 0;

		/// <summary>
		/// Defaults are white pen and text, black brush, left aligned smooth text and a solid line;
		/// the font stays null until GetFont needs it.
		/// </summary>
		public CCanvas(NavSym owner)
		{
			this.owner = owner;

			SetPenColor(Color.White);
			SetBrushColor(Color.Black);
			SetTextColor(Color.White);

			m_font = null;
			m_align = TextAlign.TA_LEFT;
			m_fflags = FontFlags.FF_SMOOTH;

			SetPattern(ePenStyle.Solid);
		}

		/// <summary>
		/// Copies every style value into the canvas and always builds a new regular font from the
		/// first family of LXFontLoader.pfc; currentStyle must be set first.
		/// </summary>
		private void SetStyle()
		{
			m_colorBrush = this.currentStyle.BackgroundColor;
			m_colorPen = this.currentStyle.BorderColor;
			m_colorFont = this.currentStyle.TextColor;
			fontSize = this.currentStyle.FontSize;
			m_font = new Font(LXFontLoader.pfc.Families[0], fontSize, GraphicsUnit.Pixel);
			m_align = this.currentStyle.TextAlignment;
			m_fflags = this.currentStyle.FontFlags;
		}

		/// <summary>
		/// Detaches the handler from the previous style first so only one style can drive the
		/// canvas; a null newStyle detaches it but keeps the values already applied, and
		/// updateOnChange false applies the style once without listening.
		/// </summary>
		public void SetStyle(Style newStyle, bool updateOnChange)
		{
			if (this.currentStyle != null)
				this.currentStyle.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(this.currentStyle_PropertyChanged);

			if (newStyle != null)
			{
				this.currentStyle = newStyle;
				this.SetStyle();

				if (updateOnChange)
					this.currentStyle.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(this.currentStyle_PropertyChanged);
			}
		}

		/// <summary>
		/// Any property change reloads all style values, not just the changed one, then asks the
		/// owner to repaint.
		/// </summary>
		private void currentStyle_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			this.SetStyle();
			owner.Invalidate();
		}

		public void SetSurface(Graphics g)
		{
			this.m_surface = g;
		}

		public void SetPenWidth(float width)
		{
			m_widthPen = width;
		}

		public void SetPenColor(Color color)
		{
			m_colorPen = color;
		}

		public void SetBrushColor(Color color)
		{
			m_colorBrush = color;
		}

		/// <summary>
		/// LineTo uses every entry but the final one twice over, so Dotted {1,2,0} becomes the pen
		/// pattern {1,2,1,2} and Dashed {3,0} becomes {3,3}; unknown styles draw solid.
		/// </summary>
		public void SetPattern(ePenStyle stylePen)
		{
			m_patternPen = stylePen;
			switch (stylePen)
			{
				case ePenStyle.Solid:
					this.m_dashPattern = null; // no pattern needed
					break;
				case ePenStyle.Dashed:
				case ePenStyle.WhiteDashed:
				case ePenStyle.BlackDashed:
					this.m_dashPattern = new byte[2] { 3, 0 };
					break;
				case ePenStyle.Dotted:
					this.m_dashPattern = new byte[]{
						1,2,	// 1 pixel on, 2 pixel off
						0		// end
					};
					break;
				case ePenStyle.DashDot:
					this.m_dashPattern = new byte[]{
						3,2,	// 3 pixel on, 2 pixel off
						1,2,	// 1 pixel on, 2 pixel off
						0		// end
					};
					break;
				case ePenStyle.LongDash:
					this.m_dashPattern = new byte[3] { 8, 3, 0 };
					break;
				default:
					this.m_dashPattern = null;
					break;
			}
		}

		/// <summary>
		/// The pen style is kept, but with no dash array LineTo draws solid and also skips the
		/// white or black underlay.
		/// </summary>
		public void ClearPattern()
		{
			this.m_dashPattern = null;
		}

		/// <summary>
		/// Re-checks the flags so a text with neither outline flag set is drawn smoothed.
		/// </summary>
		public void SetFont(Font font)
		{
			this.m_font = font;
			this.CheckFontFlags();
		}

		public void SetTextColor(Color color)
		{
			this.m_colorFont = color;
		}

		public void SetTextAlign(TextAlign al)
		{
			this.m_align = al;
		}

		public void SetTextFlags(FontFlags fflags)
		{
			this.m_fflags = fflags;
		}

		/// <summary>
		/// Adds FF_SMOOTH only when no outline flag is set; it never removes FF_SMOOTH, so outlined
		/// text also needs FF_SMOOTH cleared through SetTextFlags.
		/// </summary>
		public void CheckFontFlags()
		{
			// only one fontsmoothing allowed
			if ((this.m_fflags & (FontFlags.FF_OUTLINE | FontFlags.FF_OUTLINE2)) == 0)
				this.m_fflags |= FontFlags.FF_SMOOTH;
		}

		/// <summary>
		/// Replaces the whole clip region; does nothing while no surface is set.
		/// </summary>
		public void SetSDLClipRectangle(Rectangle clip)
		{
			if (this.m_surface != null)
			{
				this.m_surface.Clip = new Region(clip);
			}
		}

		/// <summary>
		/// A new local Style snapshot; pen width, dash pattern and font family are not part of it.
		/// </summary>
		public Style GetStyle()
		{
			return new Style(StyleType.Local, null)
			{
				BackgroundColor = this.m_colorBrush,
				BorderColor = this.m_colorPen,
				TextColor = this.m_colorFont,
				FontSize = this.fontSize,
				TextAlignment = this.m_align,
				FontFlags = this.m_fflags
			};
		}

		public Graphics GetSurface()
		{
			return this.m_surface;
		}

		public Color GetPenColor()
		{
			return this.m_colorPen;
		}

		public float GetPenWidth()
		{
			return this.m_widthPen;
		}

		public Color GetBrushColor()
		{
			return this.m_colorBrush;
		}

		/// <summary>
		/// Builds the default font lazily at fontSize pixels, so callers get a font even before any
		/// style or SetFont.
		/// </summary>
		public Font GetFont()
		{
			if (this.m_font == null)
				this.m_font = new Font(LXFontLoader.pfc.Families[0], fontSize, GraphicsUnit.Pixel);
			return this.m_font;
		}

		public Color GetTextColor()
		{
			return this.m_colorFont;
		}

		public TextAlign GetTextAlign()
		{
			return this.m_align;
		}

		public FontFlags GetTextFlags()
		{
			return this.m_fflags;
		}

		public float GetTextSize()
		{
			return this.fontSize;
		}

		/// <summary>
		/// Applies the bold, italic and underline flags by replacing m_font when its style differs,
		/// so that change stays for later text, then measures through TTFUtils.SDL_TextSize.
		/// </summary>
		public Size GetTextExtent(string str)
		{
			Size lpSize = new Size(0, 0);
			FontStyle fs = FontStyle.Regular;

			if (this.GetFont() == null)
				return lpSize;

			if ((m_fflags & FontFlags.FF_BOLD) == FontFlags.FF_BOLD) fs |= FontStyle.Bold;
			if ((m_fflags & FontFlags.FF_ITALIC) == FontFlags.FF_ITALIC) fs |= FontStyle.Italic;
			if ((m_fflags & FontFlags.FF_UNDERLINE) == FontFlags.FF_UNDERLINE) fs |= FontStyle.Underline;
			if (fs != this.m_font.Style)
			{
				m_font = new Font(m_font, fs);
			}
			lpSize = TTFUtils.SDL_TextSize(str, m_font);
			// Outline pens stroke half their width outside the glyphs, so non-smooth text grows by
			// the pen width: a 40x12 text with FF_OUTLINE2 measures 44x16, with FF_OUTLINE 42x14.
			if (!((m_fflags & FontFlags.FF_SMOOTH) == FontFlags.FF_SMOOTH))
			{
				if ((m_fflags & FontFlags.FF_OUTLINE) == FontFlags.FF_OUTLINE)
					lpSize += new Size(2, 2);
				else if ((m_fflags & FontFlags.FF_OUTLINE2) == FontFlags.FF_OUTLINE2)
					lpSize += new Size(4, 4);
			}
			return lpSize;
		}

		/// <summary>
		/// Inverts a weighted brightness of the text colour; pure red gives 255 - 76 = 179, above
		/// 64, so a white outline, while white text gives 0 and a black one.
		/// </summary>
		public Color GetOutlineColor()
		{
			int c = 255 - (int)(m_colorFont.R * 0.3 + m_colorFont.G * 0.59 + m_colorFont.B * 0.11);
			if (c > 64)
				return Color.White;
			else
				return Color.Black;
		}

		/// <summary>
		/// Truncates the float clip bounds to whole pixels; without a surface an empty rectangle is
		/// returned.
		/// </summary>
		public Rectangle GetSDLClipRectangle()
		{
			if (this.m_surface != null)
			{
				RectangleF g = this.m_surface.ClipBounds;
				return new Rectangle((int)g.Left, (int)g.Top, (int)g.Width, (int)g.Height);
			}
			return new Rectangle();
		}

		/// <summary>
		/// Subtracting 90 degrees makes angle 0 point up, since GDI+ starts at the +x axis and runs
		/// clockwise; start 0 and end PI/2 give start -90 and sweep 90, an arc from top to right.
		/// </summary>
		public void Arc(float x, float y, float radius, float startAngle, float endAngle)
		{
			float sweep = (float)(endAngle * CCanvas.RAD2DEG) - (float)(startAngle * CCanvas.RAD2DEG);
			this.m_surface.DrawArc(new Pen(this.m_colorPen, this.m_widthPen),
					x - radius, y - radius, radius * 2f, radius * 2f, (float)(startAngle * CCanvas.RAD2DEG) - 90, sweep);
		}

		/// <summary>
		/// The border is drawn one pixel smaller because DrawRectangle covers Width+1 by Height+1
		/// pixels; it is skipped when it would be the fill colour or transparent.
		/// </summary>
		public void Rectangle(Rectangle lpRect)
		{
			if (this.m_colorBrush.A != 0)
				this.m_surface.FillRectangle(new SolidBrush(this.m_colorBrush), lpRect);
			if (this.m_colorPen != this.m_colorBrush && this.m_colorPen.A != 0)
				this.m_surface.DrawRectangle(new Pen(m_colorPen, this.m_widthPen), new Rectangle(lpRect.Left, lpRect.Top, lpRect.Width - 1, lpRect.Height - 1));
		}

		/// <summary>
		/// Each radius is cast to sbyte, so in the default unchecked context a value above 127
		/// wraps around.
		/// </summary>
		public void RoundRect(Rectangle lpRect, int r)
		{
			this.RoundRect(lpRect, (sbyte)r, (sbyte)r, (sbyte)r, (sbyte)r);
		}

		/// <summary>
		/// Gives (radius+1)*sqrt(2) rounded down to an even count: radius 15 gives 22 and radius 0
		/// gives 0, which callers raise to 1.
		/// </summary>
		private int _calcQuaterPoints(int radius)
		{
			double dist = (radius + 1) * Math.Sqrt(2);

			return (int)(dist / 2) * 2;
		}

		/// <summary>
		/// Writes the outline clockwise from top left into poly, giving each corner a block of
		/// _calcQuaterPoints slots, then resizes the caller's array to the slots used; returns -1
		/// and leaves poly untouched when the rectangle has negative size or poly is null.
		/// </summary>
		private int prepareRoundRectPoly(Rectangle lpRect, sbyte rTL, sbyte rTR, sbyte rBL, sbyte rBR, ref Point[] poly)
		{
			CRect r = new CRect(lpRect);

			// Right and bottom shrink by one so the outline stays inside the rectangle, as in
			// Rectangle.
			r.Right -= 1;
			r.Bottom -= 1;

			// Each radius loses one, so a radius of 1 gives a square corner; zero and negative
			// radii mean a square corner.
			if (0 < rTL) rTL--; else rTL = 0;
			if (0 < rTR) rTR--; else rTR = 0;
			if (0 < rBL) rBL--; else rBL = 0;
			if (0 < rBR) rBR--; else rBR = 0;

			int width = r.Width;
			int height = r.Height;
			if (width < 0 || height < 0 || poly == null)
			{
				return -1;
			}

			// Scales all radii by one ratio when two adjacent corners would overlap: width 10 with
			// top radii 7 and 7 gives 10/14, about 0.71, so each becomes 5.
			if (0 < rTL || 0 < rTR || 0 < rBL || 0 < rBR)
			{
				// prevent high radii from exceeding polygon
				double radr_x = (double)width / (double)Math.Max(rTL + rTR, rBL + rBR);
				double radr_y = (double)height / (double)Math.Max(rTL + rBL, rTR + rBR);
				double ratio = Math.Min(radr_x, radr_y);

				if (ratio < 1)
				{
					rTL = (sbyte)(rTL * ratio);
					rTR = (sbyte)(rTR * ratio);
					rBL = (sbyte)(rBL * ratio);
					rBR = (sbyte)(rBR * ratio);
				}
			}

			// sanitize radii a bit so we don't run into problems
			if (rTL > 15) rTL = 15;
			if (rTR > 15) rTR = 15;
			if (rBL > 15) rBL = 15;
			if (rBR > 15) rBR = 15;

			// Radii capped at 15 need at most 22 slots per corner, 88 in all, which fits the
			// 96-point arrays the callers allocate.
			int tlPoints = Math.Max(_calcQuaterPoints(rTL), 1);
			int trPoints = Math.Max(_calcQuaterPoints(rTR), 1);
			int blPoints = Math.Max(_calcQuaterPoints(rBL), 1);
			int brPoints = Math.Max(_calcQuaterPoints(rBR), 1);

			int i, j, pk, phi, a;
			Point center;
			center = new Point();

			// Next free slot; a square corner takes one point, a rounded one its whole block.
			int pointer = 0;

			// Top left corner
			if (rTL <= 0)
			{
				poly[pointer++] = new Point(r.Left, r.Top);
			}
			else
			{
				center.X = r.Left + rTL;
				center.Y = r.Top + rTL;

				i = pointer;
				j = (pointer + tlPoints) - 1;

				// Midpoint-circle stepping: pk is the error term and phi and a its increments; a
				// non-negative pk moves one pixel inwards by decrementing the radius itself.
				pk = 3 - (rTL + rTL);
				phi = 10 - (rTL * 4);
				a = 6;

				// Each step writes one point from the front of the block and its mirror across the
				// 45 degree line from the back, so the two halves meet in the middle; the loop
				// stops when the step reaches the shrinking radius.
				while (i < rTL)
				{
					poly[j] = new Point(center.X - i, center.Y - rTL);
					poly[i] = new Point(center.X - rTL, center.Y - i);
					if (pk >= 0)
					{
						pk += phi;
						phi += 8;
						rTL--;
					}
					else
					{
						pk += a;
						phi += 4;
					}
					a += 4;
					i++;
					j--;
				}

				// Moves past the reserved block even if fewer points were written.
				pointer += tlPoints;
			}

			// Top right corner
			if (rTR <= 0)
			{
				poly[pointer++] = new Point(r.Right, r.Top);
			}
			else
			{
				center.X = r.Right - rTR;
				center.Y = r.Top + rTR;

				i = 0;
				j = (pointer + trPoints) - 1;

				pk = 3 - (rTR + rTR);
				phi = 10 - (rTR * 4);
				a = 6;

				while (i < rTR)
				{
					poly[i + pointer] = new Point(center.X + i, center.Y - rTR);
					poly[j] = new Point(center.X + rTR, center.Y - i);
					if (pk >= 0)
					{
						pk += phi;
						phi += 8;
						rTR--;
					}
					else
					{
						pk += a;
						phi += 4;
					}
					a += 4;
					i++;
					j--;
				}

				pointer += trPoints;
			}

			// Bottom right corner
			if (rBR <= 0)
			{
				poly[pointer++] = new Point(r.Right, r.Bottom);
			}
			else
			{
				center.X = r.Right - rBR;
				center.Y = r.Bottom - rBR;

				i = 0;
				j = (pointer + brPoints) - 1;

				pk = 3 - (rBR + rBR);
				phi = 10 - (rBR * 4);
				a = 6;

				while (i < rBR)
				{
					poly[j] = new Point(center.X + i, center.Y + rBR);
					poly[i + pointer] = new Point(center.X + rBR, center.Y + i);
					if (pk >= 0)
					{
						pk += phi;
						phi += 8;
						rBR--;
					}
					else
					{
						pk += a;
						phi += 4;
					}
					a += 4;
					i++;
					j--;
				}

				pointer += brPoints;
			}

			// Bottom left corner
			if (rBL <= 0)
			{
				poly[pointer++] = new Point(r.Left, r.Bottom);
			}
			else
			{
				center.X = r.Left + rBL;
				center.Y = r.Bottom - rBL;

				i = 0;
				j = (pointer + blPoints) - 1;

				pk = 3 - (rBL + rBL);
				phi = 10 - (rBL * 4);
				a = 6;

				while (i < rBL)
				{
					poly[i + pointer] = new Point(center.X - i, center.Y + rBL);
					poly[j] = new Point(center.X - rBL, center.Y + i);
					if (pk >= 0)
					{
						pk += phi;
						phi += 8;
						rBL--;
					}
					else
					{
						pk += a;
						phi += 4;
					}
					a += 4;
					i++;
					j--;
				}

				pointer += blPoints;
			}

			// final trim
			Array.Resize(ref poly, pointer);

			return 0;
		}

		public void RoundRect(Rectangle lpRect, sbyte rTL, sbyte rTR, sbyte rBL, sbyte rBR)
		{
			this.RoundRect(lpRect, rTL, rTR, rBL, rBR, lpClip: null);
		}

		public void RoundRect(Rectangle lpRect, sbyte rTL, sbyte rTR, sbyte rBL, sbyte rBR, Rectangle? lpClip)
		{
			// 2*16*3 = 96 slots, enough for four corners of at most 22 points.
			int maxpoints = 2 * 16 * 3;
			Point[] poly = new Point[maxpoints];

			this.prepareRoundRectPoly(lpRect, rTL, rTR, rBL, rBR, ref poly);
			this.Polygon(poly);
		}

		/// <summary>
		/// The gradient spans the full rectangle top to bottom; the outline is then drawn by
		/// Polyline in the pen colour.
		/// </summary>
		public void RoundRectVGrad(Rectangle lpRect, sbyte rTL, sbyte rTR, sbyte rBL, sbyte rBR, Color brushTop, Color brushBot, Rectangle? lpClip)
		{
			int maxpoints = 2 * 16 * 3;
			Point[] poly = new Point[maxpoints];

			this.prepareRoundRectPoly(lpRect, rTL, rTR, rBL, rBR, ref poly);
			this.m_surface.FillPolygon(new LinearGradientBrush(
				new Point(lpRect.Left, lpRect.Top),
				new Point(lpRect.Left, lpRect.Bottom),
				brushTop, brushBot
			), poly);
			this.Polyline(poly);
			return;
		}

		public void MoveTo(int x, int y)
		{
			this.m_curx = x;
			this.m_cury = y;
		}

		/// <summary>
		/// A new pen is built for each call from the current colour, width and dash state.
		/// </summary>
		public void LineTo(int x, int y)
		{
			Pen p = new Pen(this.m_colorPen, this.m_widthPen);

			// A one-entry array holds only the terminator, so it draws solid.
			if (this.m_dashPattern != null && this.m_dashPattern.Length > 1)
			{
				int j = this.m_dashPattern.Length - 1;
				float[] dash = new float[j + j];
				int l = 0;
				for (; l < j; l++) dash[l] = this.m_dashPattern[l];
				l = 0;
				for (; l < j; l++) dash[l + j] = this.m_dashPattern[l];

				p.DashPattern = dash;

				// The solid line in white or black goes under the dashed one so the dash gaps show
				// that colour.
				if (this.m_patternPen == ePenStyle.WhiteDashed ||
					this.m_patternPen == ePenStyle.BlackDashed)
				{

					Pen p2 = new Pen(
						(this.m_patternPen == ePenStyle.WhiteDashed ? Globals.COLOR_WHITE : Globals.COLOR_BLACK),
						this.m_widthPen);
					this.m_surface.DrawLine(p2, this.m_curx, this.m_cury, x, y);
				}
			}

			// The position moves only after drawing, so the next LineTo starts where this one
			// ended.
			this.m_surface.DrawLine(p, this.m_curx, this.m_cury, x, y);
			this.m_curx = x;
			this.m_cury = y;
		}

		/// <summary>
		/// Fewer than two points draws nothing; filling needs at least three.
		/// </summary>
		public void Polygon(Point[] lpPoints)
		{
			if (lpPoints.Length < 2) return;

			if (this.m_colorBrush.A != 0 && lpPoints.Length > 2)
				this.m_surface.FillPolygon(new SolidBrush(this.m_colorBrush), lpPoints);
			// Width above 1 still outlines in the brush colour, which makes the shape grow by the
			// pen.
			if ((this.m_colorPen != this.m_colorBrush || this.m_widthPen > 1) && this.m_colorPen.A != 0)
				this.m_surface.DrawPolygon(new Pen(m_colorPen, this.m_widthPen), lpPoints);
		}

		/// <summary>
		/// Open variant: DrawLines leaves the last point unjoined, though the fill still closes the
		/// shape.
		/// </summary>
		public void Polygon(Point[] lpPoints, bool closed)
		{
			if (closed) this.Polygon(lpPoints);
			else
			{
				if (this.m_colorBrush.A != 0 && lpPoints.Length > 2)
					this.m_surface.FillPolygon(new SolidBrush(this.m_colorBrush), lpPoints);
				if ((this.m_colorPen != this.m_colorBrush || this.m_widthPen > 1) && this.m_colorPen.A != 0)
					this.m_surface.DrawLines(new Pen(m_colorPen, this.m_widthPen), lpPoints);
			}
		}

		public void FillSolidRect(Rectangle lpRect, Color color)
		{
			this.m_surface.FillRectangle(new SolidBrush(color), lpRect);
		}

		public void FillSolidRect(int l, int t, int w, int h, Color color)
		{
			this.m_surface.FillRectangle(new SolidBrush(color), l, t, w, h);
		}

		public void VerticalGradient(CRect rc, Color topColor, Color botColor)
		{
			LinearGradientBrush br = new LinearGradientBrush(
				new Point(rc.Left, rc.Top),
				new Point(rc.Left, rc.Bottom),
				topColor, botColor);
			this.m_surface.FillRectangle(br, rc.ToRectangle());
		}

		/// <summary>
		/// Returns false without drawing when there is no surface or fewer than two points.
		/// </summary>
		public bool PolygonVGrad(Point[] lpPoints, Color brushTop, Color brushBot)
		{
			if (this.m_surface == null) return false;
			if (lpPoints.Length < 2) return false;

			int i;
			int minY = lpPoints[0].Y, maxY = lpPoints[0].Y;

			for (i = 1; i < lpPoints.Length; i++)
			{
				int y = lpPoints[i].Y;
				if (y < minY) minY = y;
				if (maxY < y) maxY = y;
			}

			// The gradient spans the polygon's own lowest to highest y, so both colours show fully
			// whatever its position.
			LinearGradientBrush br = new LinearGradientBrush(
				new Point(0, minY),
				new Point(0, maxY),
				brushTop, brushBot);
			this.m_surface.FillPolygon(br, lpPoints);
			this.Polyline(lpPoints);
			return true;
		}

		/// <summary>
		/// Draws a closed outline with the current pen, with none of the transparency or colour
		/// checks Polygon makes.
		/// </summary>
		public void Polyline(Point[] lpPoints)
		{
			this.m_surface.DrawPolygon(new Pen(m_colorPen, this.m_widthPen), lpPoints);
		}

		/// <summary>
		/// The second corner is exclusive: width is x2 - x1.
		/// </summary>
		public void Ellipse(int x1, int y1, int x2, int y2)
		{
			if (this.m_surface == null) return;

			int w = x2 - x1;
			int h = y2 - y1;

			// A zero or negative size still marks one pixel in the brush colour.
			if (w < 1 || h < 1)
			{
				this.m_surface.FillRectangle(new SolidBrush(this.m_colorBrush), x1, y1, 1, 1);
			}
			else
			{
				if (this.m_colorBrush.A != 0)
				{
					this.m_surface.FillEllipse(new SolidBrush(this.m_colorBrush), x1, y1, w, h);
				}
				// No alpha check here: a transparent pen differing from the brush still gets its
				// DrawEllipse call.
				if (this.m_colorPen != this.m_colorBrush)
				{
					this.m_surface.DrawEllipse(new Pen(m_colorPen,
						this.m_widthPen), x1, y1, w, h);
				}
			}
		}

		public void Ellipse(CRect lpRect)
		{
			this.Ellipse(lpRect.Left, lpRect.Top, lpRect.Right, lpRect.Bottom);
		}

		/// <summary>
		/// A null string gives an empty path.
		/// </summary>
		private GraphicsPath GetStringPath(string s, float dpi, PointF point, Font font, StringFormat format)
		{
			GraphicsPath path = new GraphicsPath();
			if (s == null)
				return path;

			// font size in pixels at the given resolution
			float emSize = dpi * font.SizeInPoints / 72f;
			// Converts points to pixels at the surface resolution: a 15-point font at 96 dpi gives
			// 96*15/72 = 20.
			path.AddString(s, font.FontFamily, (int)font.Style, emSize, point, format);
			return path;
		}

		/// <summary>
		/// Text becomes a path so it can be filled smoothly or stroked for outlines; the clip is
		/// changed only when clipped is set and restored afterwards.
		/// </summary>
		public void ExtTextOut(int x, int y, bool clipped, Rectangle lpRect, string lpszString)
		{
			FontStyle fs = FontStyle.Regular;

			if (this.GetFont() == null)
				return;

			if ((m_fflags & FontFlags.FF_BOLD) == FontFlags.FF_BOLD) fs |= FontStyle.Bold;
			if ((m_fflags & FontFlags.FF_ITALIC) == FontFlags.FF_ITALIC) fs |= FontStyle.Italic;
			if ((m_fflags & FontFlags.FF_UNDERLINE) == FontFlags.FF_UNDERLINE) fs |= FontStyle.Underline;
			if (fs != this.m_font.Style)
			{
				m_font = new Font(m_font, fs);
			}

			// A copy: Mono hands out one shared GenericTypographic object, which its own text
			// boxes and grids use too.
			StringFormat format = (StringFormat)StringFormat.GenericTypographic.Clone();
			format.Alignment = StringAlignment.Near;
			format.LineAlignment = StringAlignment.Near;

			// TA_CENTER or TA_RIGHT set horizontal alignment about x; left is the default.
			if ((m_align & TextAlign.TA_CENTER) == TextAlign.TA_CENTER)
				format.Alignment = StringAlignment.Center;
			else if ((m_align & TextAlign.TA_RIGHT) == TextAlign.TA_RIGHT)
				format.Alignment = StringAlignment.Far;

			// TA_BASELINE centres the text vertically on y and TA_BOTTOM puts its bottom at y;
			// otherwise y is its top.
			if ((m_align & TextAlign.TA_BASELINE) == TextAlign.TA_BASELINE)
				format.LineAlignment = StringAlignment.Center;
			else if ((m_align & TextAlign.TA_BOTTOM) == TextAlign.TA_BOTTOM)
				format.LineAlignment = StringAlignment.Far;

			// Saved before any SetClip so the caller's clip comes back after clipped output.
			Region oldClip = this.m_surface.Clip;
			if (clipped)
				this.m_surface.SetClip(lpRect);

			float dpi = this.m_surface.DpiY;
			using (GraphicsPath path = GetStringPath(lpszString, dpi, new PointF(x, y), m_font, format))
			{
				// Smoothing wins: the outline flags are removed from m_fflags for good, and the
				// glyphs are filled with HighQuality smoothing, the old mode restored after.
				if ((m_fflags & FontFlags.FF_SMOOTH) == FontFlags.FF_SMOOTH)
				{
					// only one fontsmoothing allowed
					m_fflags &= ~(FontFlags.FF_OUTLINE | FontFlags.FF_OUTLINE2);
					SmoothingMode oldMode = this.m_surface.SmoothingMode;
					this.m_surface.SmoothingMode = SmoothingMode.HighQuality;
					this.m_surface.FillPath(new SolidBrush(m_colorFont), path);
					this.m_surface.SmoothingMode = oldMode;
				}
				else
				{
					// The wide 4-pixel halo is drawn first, then the 2-pixel outline, then the
					// fill on top so the glyph covers the inner half of each stroke.
					Color outline = GetOutlineColor();
					if ((m_fflags & FontFlags.FF_OUTLINE2) == FontFlags.FF_OUTLINE2)
						this.m_surface.DrawPath(new Pen(outline != Color.Black ? Color.FromArgb(192, 192, 192) : Color.FromArgb(64, 64, 64), 4f), path);
					if ((m_fflags & (FontFlags.FF_OUTLINE | FontFlags.FF_OUTLINE2)) != 0)
						this.m_surface.DrawPath(new Pen(outline, 2f), path);
					this.m_surface.FillPath(new SolidBrush(m_colorFont), path);
				}
			}

			if (clipped)
				this.m_surface.Clip = oldClip;
		}

		/// <summary>
		/// Picks the anchor point that matches the alignment ExtTextOut applies: Left 10 and Right
		/// 50 with TA_CENTER give x = 30; left-aligned text starts one pixel in.
		/// </summary>
		public void ExtTextOut(bool clipped, Rectangle lpRect, string str)
		{
			int x = lpRect.Left + 1;
			int y = lpRect.Top;

			if ((m_align & TextAlign.TA_CENTER) == TextAlign.TA_CENTER)
				x = (lpRect.Left + lpRect.Right) >> 1;
			else if ((m_align & TextAlign.TA_RIGHT) == TextAlign.TA_RIGHT)
				x = lpRect.Right;

			if ((m_align & TextAlign.TA_BASELINE) == TextAlign.TA_BASELINE)
				y = (lpRect.Top + lpRect.Bottom) >> 1;
			else if ((m_align & TextAlign.TA_BOTTOM) == TextAlign.TA_BOTTOM)
				y = lpRect.Bottom;

			this.ExtTextOut(x, y, clipped, lpRect, str);
		}

		/// <summary>
		/// Ellipse treats x + r as exclusive, so the bounding box is 2r wide and high.
		/// </summary>
		public void Circle(int x, int y, int r)
		{
			this.Ellipse(x - r, y - r, x + r, y + r);
		}

		/// <summary>
		/// Draws at the bitmap's own size with its top-left at x, y; a null bitmap is ignored.
		/// </summary>
		public void DrawSurface(Bitmap _surface, int x, int y)
		{
			if (_surface != null)
				this.m_surface.DrawImageUnscaled(_surface, new Point(x, y));
		}

		/// <summary>
		/// A new font each call, not the canvas font.
		/// </summary>
		public static Font GetFont(int size)
		{
			return new Font(LXFontLoader.pfc.Families[0], size, GraphicsUnit.Pixel);
		}

		/// <summary>
		/// Rec. 709 luma weights; alpha is ignored and white maps to 255.
		/// </summary>
		public static byte ColorToGray(Color c)
		{
			return (byte)Math.Round(0.2126 * c.R + 0.7152 * c.G + 0.0722 * c.B);
		}

		//
		// Порисовать один цвет другим, используя коэффициент прозрачности верхнего цвета
		// Например:
		// src=(255,  0,  0, 128)// прозрачный красный
		// dst=(  0,255,  0, 192)// менее прозрачный зеленый
		// В итоге получим:
		// r=128,g=127,b=  0,a=224
		public static Color ColorPaintOver(Color src, Color dst)
		{
			// Цвета
			float sr = (float)src.R / 255;
			float sg = (float)src.G / 255;
			float sb = (float)src.B / 255;
			float sa = (float)src.A / 255;
			float dr = (float)dst.R / 255;
			float dg = (float)dst.G / 255;
			float db = (float)dst.B / 255;
			float da = (float)dst.A / 255;

			// Colour channels are mixed by source alpha alone, while destination alpha only enters
			// the result alpha, sa + da*(1 - sa).
			float t = 1 - sa;

			float r = sr * sa + dr * t;
			float g = sg * sa + dg * t;
			float b = sb * sa + db * t;
			float a = sa + da * t;

			// Результат
			return Color.FromArgb((int)Math.Round(a * 255), (int)Math.Round(r * 255), (int)Math.Round(g * 255), (int)Math.Round(b * 255));
		}
	}
}
