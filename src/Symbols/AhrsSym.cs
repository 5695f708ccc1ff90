/*
 * Draws an attitude display as a page symbol. One of three build methods, chosen by Style, renders
 * sky, ground, a pitch ladder, an optional compass strip, a roll scale, pointer marks and wing
 * markers into a bitmap sized to the symbol, and OnPaint only copies that bitmap to the screen.
 * Each build points the shared m_canvas at the bitmap's Graphics and afterwards restores the
 * previous surface and font. Roll, pitch and yaw are fixed at zero inside the builders, so the
 * picture is static; it is rebuilt in the constructor and whenever a property, the size, the front
 * color or loaded XML changes. ReadXml and WriteXml persist the style, colors and both font
 * settings under matching attribute names.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using System.Xml;
using GalveDex.XML.Structure.Base;
using GalveDex.GUI.Editors.ColorEditor;
using GalveDex.GUI.Drawing;
using GalveDex.Symbols.Base;
using GalveDex.Core;
using GalveDex.Core.Enums;

namespace GalveDex.Symbols
{
	/// <summary>AHRS symbol class.<br/></summary>
	[Serializable()]
	public class AhrsSym : NavSym
	{
		/// <summary>
		/// Degrees-to-radians factor used by PaintCompass; each build method keeps a local deg2rad
		/// with the same value.
		/// </summary>
		const double DEG2RAD = Math.PI / 180;

		/// <summary>
		/// Layout selector read by BuildImage; the constructor and ReadXml both fall back to Rect.
		/// </summary>
		AhrsStyle m_eStyle;
		Color m_colSky;
		Color m_colGround;

		/// <summary>
		/// Cached rendering of the whole symbol at its current Width and Height. Each build
		/// replaces it, and OnPaint draws nothing while it is null.
		/// </summary>
		Bitmap staticImg = null;

		[DisplayName("Style")][Browsable(true)][SRCategory("Category_Layout")]
		public AhrsStyle Style { get { return m_eStyle; } set { SetProperty("Style", ref m_eStyle, value); } }

		[Editor(typeof(CustomColorEditor), typeof(System.Drawing.Design.UITypeEditor))]
		[DisplayName("Sky")][Browsable(true)][SRCategory("Category_Color")]
		public Color SkyColor { get { return m_colSky; } set { SetProperty("SkyColor", ref m_colSky, value); } }
		[Editor(typeof(CustomColorEditor), typeof(System.Drawing.Design.UITypeEditor))]
		[DisplayName("Ground")][Browsable(true)][SRCategory("Category_Color")]
		public Color GroundColor { get { return m_colGround; } set { SetProperty("GroundColor", ref m_colGround, value); } }
		/// <summary>
		/// Front color has no field of its own: it is the canvas text color. It is copied into a
		/// local so SetProperty can take it by ref, then written back. BuildImage runs after
		/// SetTextColor so the new bitmap reads the new color for the ladder, ticks and outlines.
		/// </summary>
		[DisplayName("Front")][Browsable(true)][SRCategory("Category_Color")]
		[Editor(typeof(CustomColorEditor), typeof(System.Drawing.Design.UITypeEditor))]
		public Color FrontColor { get { return m_canvas.GetTextColor(); } set { Color c = m_canvas.GetTextColor();  SetProperty("FrontColor", ref c, value); m_canvas.SetTextColor(c); BuildImage(); } }
		/// <summary>
		/// Color, size and flags for the pitch ladder labels. The build methods select this font on
		/// the canvas just before drawing the ladder.
		/// </summary>
		SeeFont m_fontPitch = new SeeFont();
		[DisplayName("Color")][Browsable(true)]
		[Editor(typeof(CustomColorEditor), typeof(System.Drawing.Design.UITypeEditor))][Category("Pitch")]
		public Color PitchColor { get { return m_fontPitch.colorFont; } set { SetProperty("PitchColor", ref m_fontPitch.colorFont, value); } }
		[SRDisplayName("DisplayName_FontSize")][Browsable(true)][Category("Pitch")]
		[TypeConverter(typeof(GalveDex.Core.Converters.FontSizeConverter))]
		public int PitchTextSize { get { return m_fontPitch.fontSize; } set { SetProperty("PitchTextSize", ref m_fontPitch.fontSize, value); } }
		[SRDisplayName("DisplayName_FontStyle")][Browsable(true)]
		[Category("Pitch")]
		public FontFlags PitchFontFlags { get { return m_fontPitch.fflags; } set { SetProperty("PitchFontFlags", ref m_fontPitch.fflags, value); } }

		/// <summary>
		/// When false, PaintCompass returns at once and no heading labels are drawn.
		/// </summary>
		bool m_bCompass;
		[DisplayName("Show")][Browsable(true)]
		[TypeConverter(typeof(GalveDex.Core.Converters.YesNoConverter))][Category("Compass")]
		public bool CompassShow { get { return m_bCompass; } set { SetProperty("CompassShow", ref m_bCompass, value); } }
		/// <summary>
		/// Color, size and flags for the compass labels; it is selected only inside PaintCompass.
		/// </summary>
		SeeFont m_fontCompass = new SeeFont();
		[DisplayName("Color")][Browsable(true)]
		[Editor(typeof(CustomColorEditor), typeof(System.Drawing.Design.UITypeEditor))][Category("Compass")]
		public Color CompassColor { get { return m_fontCompass.colorFont; } set { SetProperty("CompassColor", ref m_fontCompass.colorFont, value); } }
		[SRDisplayName("DisplayName_FontSize")][Browsable(true)]
		[TypeConverter(typeof(GalveDex.Core.Converters.FontSizeConverter))][Category("Compass")]
		public int CompassTextSize { get { return m_fontCompass.fontSize; } set { SetProperty("CompassTextSize", ref m_fontCompass.fontSize, value); } }
		[SRDisplayName("DisplayName_FontStyle")][Browsable(true)][Category("Compass")]
		public FontFlags CompassFontFlags { get { return m_fontCompass.fflags; } set { SetProperty("CompassFontFlags", ref m_fontCompass.fflags, value); } }

		/// <summary>AHRS symbol constructor</summary>
		public AhrsSym(PageBase parentPage)
			: base(parentPage, false, 0, 0, 288, 255)
		{
			this.MinimumSize = new System.Drawing.Size(40, 40);
			// Replaces the inherited list of shown properties with these 13 names; each entry must
			// match a property name exactly to be listed.
			this.visibleProperties.Clear();
			string[] names = {"Location", "Size", "Style", "SkyColor", "GroundColor", "FrontColor", "CompassShow", "CompassColor", "CompassTextSize", "CompassFontFlags", "PitchColor", "PitchTextSize", "PitchFontFlags" };
			this.visibleProperties.AddRange(names);

			// Defaults: rectangular layout, white front, blue sky, brown ground, smoothed 12-pixel
			// white labels, compass hidden.
			m_eStyle = AhrsStyle.Rect;
			m_canvas.SetTextColor(GalveDex.Core.Globals.COLOR_WHITE);
			m_colSky = Color.FromArgb(90, 120, 210);
			m_colGround = Color.FromArgb(140, 80, 30);
			m_fontPitch.Color = GalveDex.Core.Globals.COLOR_WHITE; m_fontPitch.FontFlags = FontFlags.FF_SMOOTH; m_fontPitch.FontSize = 12; m_fontPitch.align = TextAlign.TA_CENTER | TextAlign.TA_BOTTOM;
			m_bCompass = false;
			m_fontCompass.Color = GalveDex.Core.Globals.COLOR_WHITE; m_fontCompass.FontFlags = FontFlags.FF_SMOOTH; m_fontCompass.FontSize = 12; m_fontCompass.align = TextAlign.TA_CENTER;
			// Runs last because the bitmap is drawn from the style, colors and fonts set just
			// above.
			BuildImage();
		}

		void BuildImage()
		{
			// Any style other than Round or Circle, including Rect, builds the rectangular layout.
			if (m_eStyle == AhrsStyle.Round) BuildRound();
			else if (m_eStyle == AhrsStyle.Circle) BuildCircle();
			else BuildRect();
		}

		/// <summary>
		/// Draws the rounded-corner layout. Sky fills the symbol from the top down to the horizon
		/// at 60 percent of the height, and ground fills the rest. The four outer corners are cut
		/// as quarter ellipses, 15 percent of the width across and 15 percent of the height down.
		/// </summary>
		void BuildRound()
		{
			int cx, cy, size, wingLen, len, xx, yy, x0, y0, x1, y1, deg;
			// Same factor as DEG2RAD; every angle below is given in degrees and converted with it
			// before Math.Sin or Math.Cos.
			double sRoll, cRoll, deg2rad = (2 * Math.PI) / 360;

			/////////////////////////////////////////////////////////
			// Make surface for only this symbol
			Bitmap img = new Bitmap(Width, Height);
			// All drawing lands in img, which replaces staticImg at the end. Width and Height must
			// be positive here, because the Bitmap constructor rejects a zero size.
			Graphics surface = Graphics.FromImage(img);
			// The shared canvas is pointed at the bitmap for the whole build. The previous surface
			// and the current font are saved so the end of the method can put both back.
			Graphics old = m_canvas.GetSurface();
			m_canvas.SetSurface(surface);
			SeeFont oldFont = new SeeFont();
			oldFont.SetFrom(ref m_canvas);
			/////////////////////////////////////////////////////////

			double roll = 0.0, pitch = 0.0, yaw = 0.0;

			// clRt spans the bitmap from (0, 0). Its bottom field is later reused as a scratch
			// radius, so the ladder labels and PaintCompass take clRt.ToRectangle() before the
			// roll scale changes it.
			CRect clRt = new CRect(0, 0, Width, Height);

			// cx,cy : center of Raw and Roll circle
			// xx, yy : moving clRt for drawing Raw, Pitch
			// x0, y0, x1, y1 : point of indicator

			/////////////////////////////////////////////////////////
			// Generate graphic data
			cy = (int)(clRt.Height * 0.6);
			// For a 288 by 255 symbol: cy = 153, cx = 144, wingLen = 36, and below size = 138, the
			// radius of the roll scale around (144, 153).
			cx = clRt.Width >> 1;
			wingLen = clRt.Width >> 3;

			xx = clRt.Left + cx;
			yy = clRt.Top + cy;

			size = cy - 15;

			Color colText = m_canvas.GetTextColor();

			// 22 points: ten for each rounded corner plus two on the horizon line.
			Point[] vertex_0 = new Point[22];

			// Corner radii of the quarter ellipses; the defaults give 43 by 38 pixels.
			int raidusX = (int)(clRt.Width * 0.15);
			int raidusY = (int)(clRt.Height * 0.15);

			CRect clSkyRt = clRt;
			// Inset rectangle whose corners are the centers of the quarter ellipses.
			clSkyRt.InflateRect(-raidusX, -raidusY);

			m_canvas.SetPenColor(Globals.COLOR_TRANSPARENT);
			double tv;
			// Sweeps 0 to 90 degrees in 10-degree steps. Point i runs from the outer left edge at
			// the inset top up to the outer top edge at the inset left, and index 19 - i mirrors
			// it on the right, so the array lists the left corner and then the right corner in
			// drawing order.
			for (int i = 0; i < 10; i++)
			{
				tv = i * 10 * deg2rad;
				double testX = Math.Cos(tv) * raidusX;
				double testY = Math.Sin(tv) * raidusY;
				vertex_0[i].X = (int)(clSkyRt.Left - testX);
				vertex_0[i].Y = (int)(clSkyRt.Top - testY);
				vertex_0[19 - i].X = (int)(clSkyRt.Right + testX);
				vertex_0[19 - i].Y = (int)(clSkyRt.Top - testY);
			}
			// The last two points close the sky along the horizon y = Top + cy, right side first,
			// then left.
			vertex_0[20].X = clRt.Right; vertex_0[20].Y = clRt.Top + cy;
			vertex_0[21].X = clRt.Left; vertex_0[21].Y = clRt.Top + cy;

			m_canvas.SetBrushColor(Color.Transparent); m_canvas.SetPenWidth(1);
			m_canvas.SetBrushColor(m_colSky);
			m_canvas.Polygon(vertex_0);
			// Reuses vertex_0 for the ground: the same sweep around the two lower inset corners,
			// right corner first, then left, closed by left and right points on the horizon.
			for (int i = 0; i < 10; i++)
			{
				tv = i * 10 * deg2rad;
				double testX = Math.Cos(tv) * raidusX;
				double testY = Math.Sin(tv) * raidusY;
				vertex_0[i].X = (int)(clSkyRt.Right + testX);
				vertex_0[i].Y = (int)(clSkyRt.Bottom + testY);
				vertex_0[19 - i].X = (int)(clSkyRt.Left - testX);
				vertex_0[19 - i].Y = (int)(clSkyRt.Bottom + testY);
			}
			vertex_0[20].X = clRt.Left; vertex_0[20].Y = clRt.Top + cy;
			vertex_0[21].X = clRt.Right; vertex_0[21].Y = clRt.Top + cy;

			///////////////////////////////////////////////////////
			// Paint the ground
			m_canvas.SetBrushColor(m_colGround);
			Point[] v = new Point[5];

			v[0] = new Point(1000, 0);
			v[1] = new Point(-1000, 0);
			v[2] = new Point(-1000, 1000);
			v[3] = new Point(1000, 1000);
			v[4] = new Point(1000, 0);


			// With roll at zero, sRoll = 0 and cRoll = 1, so the ladder below is level and
			// centered.
			sRoll = Math.Sin(-roll * deg2rad);
			cRoll = Math.Cos(-roll * deg2rad);

			// The ground polygon shares its horizon edge with the sky polygon, so the two fills
			// meet along y = Top + cy.
			m_canvas.Polygon(vertex_0);

			///////////////////////////////////////////////////////
			// Indicator ---
			m_canvas.SetPenColor(colText);
			m_canvas.SetBrushColor(colText);

			// Selecting the pitch font changes the canvas font; the font saved at the start is
			// restored at the end.
			m_fontPitch.Select(ref m_canvas);
			// deg counts tenths of a degree in 2.5-degree steps. With pitch at zero, the first
			// test keeps only -200 to 200, that is -20 to +20 degrees, which gives 17 rungs.
			for (deg = -900; deg <= 900; deg += 25)
			{
				if (Math.Abs(deg / 10.0 + pitch) <= 20)
				{
					// len is the rung's half width: 50 at whole tens of degrees, 20 at the odd
					// fives, and 10 at the 2.5-degree steps in between.
					if ((deg % 100) == 0) len = 50;
					else if ((deg % 50) == 0) len = 20;
					else len = 10;

					// Extra limits by rung size: short rungs only within 20 degrees, medium ones
					// only from -45 to +25 degrees. With pitch at zero, both already hold for
					// every rung that passed the first test.
					if (len == 50 || ((len == 10) && Math.Abs(deg) <= 200) || ((len == 20) && (deg <= 250) && deg >= -450))
					{
						// Vertical offset from the horizon, cy pixels per 30 degrees, negative
						// upward. For deg = 100 and cy = 153, yy = -51, so the rung runs from (94,
						// 102) to (194, 102) and is labeled 10 at both ends. yy is reset to the
						// horizon before the roll scale.
						yy = (int)(-cy * (deg + 10 * pitch) / 300);
						// Rotates the rung ends (-len, yy) and (len, yy) by the roll angle about
						// (xx, horizon).
						x0 = (int)(-len * cRoll - yy * sRoll + xx);
						y0 = (int)(-len * sRoll + yy * cRoll + clRt.Top + cy);
						x1 = (int)(len * cRoll - yy * sRoll + xx);
						y1 = (int)(len * sRoll + yy * cRoll + clRt.Top + cy);
						// The zero rung draws no line but still gets its 0 labels below.
						if (deg != 0)
						{
							m_canvas.MoveTo(x0, y0);
							m_canvas.LineTo(x1, y1);
						}

						if ((deg % 100) == 0)
						{
							// Integer division turns tenths into whole degrees, so deg = -100
							// prints -10.
							m_canvas.ExtTextOut(x0, y0, false, clRt.ToRectangle(), (deg / 10).ToString());
							m_canvas.ExtTextOut(x1, y1, false, clRt.ToRectangle(), (deg / 10).ToString());
						}
					}
				}
			}


			// Draw compass
			PaintCompass(new Point(xx, clRt.Top + cy), new PointF((float)cRoll, (float)sRoll), clRt.ToRectangle());

			///////////////////////////////////////////////////////
			// Black part for draw ---
			m_canvas.SetBrushColor(colText);

			///////////////////////////////////////////////////////
			// Scale for Raw
			///////////////////////////////////////////////////////
			#region Raw
			double deg0 = yaw;

			// The roll scale radiates from the horizon center (xx, Top + cy).
			yy = clRt.Top + cy;

			// Tick angles run -60, -45, -30, -20, -10, 0, 10, 20, 30, 45 and 60: 10-degree steps
			// while -30 <= deg < 30, and 15-degree steps outside that range.
			for (deg = -60; deg <= 60; deg += ((deg < 30 && deg >= -30) ? 10 : 15))
			{
				// clRt.bottom is reused as the tick's outer radius: size + 13 at multiples of 30
				// and size + 7 otherwise. Every tick runs outward from radius size.
				if ((deg % 30) == 0) clRt.bottom = size + 13; else clRt.bottom = size + 7;
				// The angle is measured from straight up, turning clockwise on screen: a point at
				// radius r is x = xx + r sin, y = yy - r cos.
				double dd = (deg - deg0) * deg2rad;
				cRoll = Math.Cos(dd);
				sRoll = Math.Sin(dd);

				// The zero tick becomes a filled triangle with its tip at radius size and a
				// 16-pixel base at radius size + 16. With the defaults the tip is at (144, 15).
				if (deg == 0)
				{
					clRt.bottom += 3;
					v = new Point[3];
					v[0] = new Point((int)(xx + size * sRoll), (int)(yy - size * cRoll));
					v[1] = new Point((int)(xx + clRt.bottom * sRoll + cRoll * 8), (int)(yy - clRt.bottom * cRoll + sRoll * 8));
					v[2] = new Point((int)(xx + clRt.bottom * sRoll - cRoll * 8), (int)(yy - clRt.bottom * cRoll - sRoll * 8));

					m_canvas.SetPenWidth(1);
					m_canvas.Polygon(v);
				}
				else
				{
					m_canvas.MoveTo((int)(xx + size * sRoll), (int)(yy - size * cRoll));
					m_canvas.LineTo((int)(xx + clRt.bottom * sRoll), (int)(yy - clRt.bottom * cRoll));
				}
			}
			m_canvas.SetPenWidth(1);
			#endregion

			///////////////////////////////////////////////////////
			// Paint Aircraft
			///////////////////////////////////////////////////////
			#region Aircraft
			double rollAngle = 100;

			// The pointer on the roll scale is filled and outlined in this fixed cyan.
			Color colAircraft = Color.FromArgb(0x5c, 0xcc, 0xcc);
			m_canvas.SetPenColor(colAircraft);
			m_canvas.SetBrushColor(colAircraft);

			// Both pointer halves span from radius size to size + 7, reaching size + 2 at the tip.
			clRt.bottom = size + 7;

			cRoll = Math.Cos(rollAngle);
			sRoll = Math.Sin(rollAngle);

			// The first five-point shape lies on one side of the radial line at rollAngle, stepped
			// 1, 4 and 8 pixels across it; the second, built next with the signs flipped, lies on
			// the other side.
			Point[] vertex_2 = new Point[5];
			deg = 0;
			vertex_2[deg].X = (int)(xx + (size + 2) * sRoll - cRoll + 0.5); vertex_2[deg++].Y = (int)(yy - (size + 2) * cRoll - sRoll + 0.5);
			vertex_2[deg].X = (int)(xx + clRt.bottom * sRoll - cRoll * 4 + 0.5); vertex_2[deg++].Y = (int)(yy - clRt.bottom * cRoll - sRoll * 4 + 0.5);
			vertex_2[deg].X = (int)(xx + clRt.bottom * sRoll - cRoll * 8 + 0.5); vertex_2[deg++].Y = (int)(yy - clRt.bottom * cRoll - sRoll * 8 + 0.5);
			vertex_2[deg].X = (int)(xx + size * sRoll - cRoll * 8 + 0.5); vertex_2[deg++].Y = (int)(yy - size * cRoll - sRoll * 8 + 0.5);
			vertex_2[deg].X = (int)(xx + size * sRoll - cRoll + 0.5); vertex_2[deg++].Y = (int)(yy - size * cRoll - sRoll + 0.5);

			m_canvas.Polygon(vertex_2);

			vertex_2[deg = 0].X = (int)(xx + (size + 2) * sRoll + cRoll + 0.5); vertex_2[deg++].Y = (int)(yy - (size + 2) * cRoll + sRoll + 0.5);
			vertex_2[deg].X = (int)(xx + size * sRoll + cRoll + 0.5); vertex_2[deg++].Y = (int)(yy - size * cRoll + sRoll + 0.5);
			vertex_2[deg].X = (int)(xx + size * sRoll + cRoll * 8 + 0.5); vertex_2[deg++].Y = (int)(yy - size * cRoll + sRoll * 8 + 0.5);
			vertex_2[deg].X = (int)(xx + clRt.bottom * sRoll + cRoll * 8 + 0.5); vertex_2[deg++].Y = (int)(yy - clRt.bottom * cRoll + sRoll * 8 + 0.5);
			vertex_2[deg].X = (int)(xx + clRt.bottom * sRoll + cRoll * 4 + 0.5); vertex_2[deg++].Y = (int)(yy - clRt.bottom * cRoll + sRoll * 4 + 0.5);

			m_canvas.Polygon(vertex_2);

			#endregion

			///////////////////////////////////////////////////////
			// Yellow part for the Aircraft
			///////////////////////////////////////////////////////
			#region Indicator
			m_canvas.SetPenColor(colText);
			// A transparent brush leaves the fixed top mark as an outline in the text color.
			m_canvas.SetBrushColor(Globals.COLOR_TRANSPARENT);

			Point[] vertex_3 = new Point[3];
			// Fixed mark at the top of the scale: tip 3 pixels inside radius size, and a base 24
			// pixels wide, 15 pixels lower.
			vertex_3[0] = new Point(xx, clRt.Top + cy - size + 3);
			vertex_3[1] = new Point(xx - 12, clRt.Top + cy - size + 18);
			vertex_3[2] = new Point(xx + 12, clRt.Top + cy - size + 18);
			m_canvas.Polygon(vertex_3);

			// Moves the bar under the mark sideways by the yaw value, which is zero here.
			xx += (int)deg0;

			vertex_3 = new Point[4];
			// A 24 by 4 bar directly under the mark's base.
			vertex_3[0] = new Point(xx - 12, clRt.Top + cy - size + 18);
			vertex_3[1] = new Point(xx + 12, clRt.Top + cy - size + 18);
			vertex_3[2] = new Point(xx + 12, clRt.Top + cy - size + 22);
			vertex_3[3] = new Point(xx - 12, clRt.Top + cy - size + 22);
			m_canvas.Polygon(vertex_3);

			///////////////////////////////////////////////////////////
			m_canvas.SetBrushColor(Color.FromArgb(0xf4, 0xe9, 0x31));
			m_canvas.SetPenColor(Color.FromArgb(0x7f, 0x7d, 0x2f));
			///////////////////////////////////////////////////////////

			size = clRt.Left + wingLen;
			// Left wing marker: an L-shape from x = wingLen to 2 * wingLen, 8 pixels tall around
			// the horizon. An 8-pixel leg hangs 16 pixels below the horizon at its inner end; the
			// defaults give x 36 to 72, leg 72 to 80. yy still holds the horizon y here.
			vertex_3 = new Point[6];
			vertex_3[0] = new Point(size, yy - 4);
			vertex_3[1] = new Point(size, yy + 4);
			vertex_3[2] = new Point(size + wingLen, yy + 4);
			vertex_3[3] = new Point(size + wingLen, yy + 16);
			vertex_3[4] = new Point(size + wingLen + 8, yy + 16);
			vertex_3[5] = new Point(size + wingLen + 8, yy - 4);

			m_canvas.Polygon(vertex_3);

			// Mirror image measured from the right edge.
			size = clRt.Right - wingLen;
			vertex_3[0] = new Point(size, yy - 4);
			vertex_3[1] = new Point(size, yy + 4);
			vertex_3[2] = new Point(size - wingLen, yy + 4);
			vertex_3[3] = new Point(size - wingLen, yy + 16);
			vertex_3[4] = new Point(size - wingLen - 8, yy + 16);
			vertex_3[5] = new Point(size - wingLen - 8, yy - 4);

			m_canvas.Polygon(vertex_3);

			vertex_3 = new Point[4];
			// An 8 by 8 square marks the symbol center on the horizon.
			xx = (clRt.Right + clRt.Left) >> 1;
			vertex_3[0] = new Point(xx + 4, yy - 4);
			vertex_3[1] = new Point(xx + 4, yy + 4);
			vertex_3[2] = new Point(xx - 4, yy + 4);
			vertex_3[3] = new Point(xx - 4, yy - 4);

			m_canvas.Polygon(vertex_3);
			#endregion
			///////////////////////////////////////////////////////

			/////////////////////////////////////////////////////////
			// End building graphic data
			/////////////////////////////////////////////////////////
			// Restore surface
			m_canvas.SetSurface(old);
			// The surface is restored before surface.Dispose so the canvas is not left holding a
			// disposed Graphics. The saved font replaces the pitch font selected for the ladder.
			oldFont.Select(ref m_canvas);
			surface.Dispose();

			staticImg = img;
		}

		/// <summary>
		/// Draws the circular layout. Sky and ground are the upper and lower segments of a circle
		/// of radius size around the symbol center, each cut off square along the horizon. The
		/// ladder, compass, roll scale and markers follow the same steps as BuildRound.
		/// </summary>
		void BuildCircle()
		{
			int cx, cy, size, wingLen, len, xx, yy, x0, y0, x1, y1, deg;
			double sRoll, cRoll, deg2rad = (2 * Math.PI) / 360;

			/////////////////////////////////////////////////////////
			// Make surface for only this symbol
			Bitmap img = new Bitmap(Width, Height);
			Graphics surface = Graphics.FromImage(img);
			Graphics old = m_canvas.GetSurface();
			m_canvas.SetSurface(surface);
			SeeFont oldFont = new SeeFont();
			oldFont.SetFrom(ref m_canvas);
			/////////////////////////////////////////////////////////

			double roll = 0.0, pitch = 0.0, yaw = 0.0;

			CRect clRt = new CRect(0, 0, Width, Height);

			// cx,cy : center of Raw and Roll circle
			// xx, yy : moving clRt for drawing Raw, Pitch
			// x0, y0, x1, y1 : point of indicator

			/////////////////////////////////////////////////////////
			// Generate graphic data
			cy = clRt.Height >> 1;
			// Horizon at half height. For a 288 by 255 symbol, cy = 127 and cx = 144, and below
			// size = min(127 - 11, 144) = 116, so the circle fits the height.
			cx = clRt.Width >> 1;
			wingLen = clRt.Width >> 3;

			xx = clRt.Left + cx;
			yy = clRt.Top + cy;

			size = Math.Min(cy - 11, cx);

			Color colText = m_canvas.GetTextColor();

			m_canvas.SetPenColor(colText);

			// Points go into a list and are closed off after the loop; 210 to 330 degrees in
			// 3-degree steps gives 41 of them.
			System.Collections.Generic.List<Point> vertex_0 = new System.Collections.Generic.List<Point>();
			int ii;
			// Screen y grows downward, so 210 to 330 degrees is the upper arc. With the defaults
			// the first point is (43, 69).
			for (ii = 210; ii <= 330; ii += 3)
			{
				double testD = ii * deg2rad;
				int xxx = (int)(xx + Math.Cos(testD) * size);
				int yyy = (int)(yy + Math.Sin(testD) * size);
				vertex_0.Add(new Point(xxx, yyy));
			}
			// Drops straight from each arc end to the horizon, so the sky fill is bounded by the
			// horizon line.
			vertex_0.Add(new Point(vertex_0[vertex_0.Count - 1].X, clRt.Top + cy));
			vertex_0.Add(new Point(vertex_0[0].X, clRt.Top + cy));

			m_canvas.SetBrushColor(Color.Transparent); m_canvas.SetPenWidth(1);
			m_canvas.SetBrushColor(m_colSky);
			m_canvas.Polygon(vertex_0.ToArray());

			vertex_0.Clear();
			// 30 to 150 degrees is the matching lower arc, used for the ground.
			for (ii = 30; ii <= 150; ii += 3)
			{
				double testD = ii * deg2rad;
				int xxx = (int)(xx + Math.Cos(testD) * size);
				int yyy = (int)(yy + Math.Sin(testD) * size);
				vertex_0.Add(new Point(xxx, yyy));
			}
			vertex_0.Add(new Point(vertex_0[vertex_0.Count - 1].X, clRt.Top + cy));
			vertex_0.Add(new Point(vertex_0[0].X, clRt.Top + cy));

			///////////////////////////////////////////////////////
			// Paint the ground
			m_canvas.SetBrushColor(m_colGround);
			Point[] v = new Point[5];

			v[0] = new Point(1000, 0);
			v[1] = new Point(-1000, 0);
			v[2] = new Point(-1000, 1000);
			v[3] = new Point(1000, 1000);
			v[4] = new Point(1000, 0);

			sRoll = Math.Sin(-roll * deg2rad);
			cRoll = Math.Cos(-roll * deg2rad);

			m_canvas.Polygon(vertex_0.ToArray());

			///////////////////////////////////////////////////////
			// Indicator ---
			m_canvas.SetPenColor(colText);
			m_canvas.SetBrushColor(colText);

			m_fontPitch.Select(ref m_canvas);
			for (deg = -900; deg <= 900; deg += 25)
			{
				if (Math.Abs(deg / 10.0 + pitch) <= 20)
				{
					if ((deg % 100) == 0) len = 50;
					else if ((deg % 50) == 0) len = 20;
					else len = 10;

					if (len == 50 || ((len == 10) && Math.Abs(deg) <= 200) || ((len == 20) && (deg <= 250) && deg >= -450))
					{
						// Same ladder as BuildRound. With cy = 127, a 10-degree rung sits 42
						// pixels above the horizon (-127 * 100 / 300 = -42.3, truncated).
						yy = (int)(-cy * (deg + 10 * pitch) / 300);
						x0 = (int)(-len * cRoll - yy * sRoll + xx);
						y0 = (int)(-len * sRoll + yy * cRoll + clRt.Top + cy);
						x1 = (int)(len * cRoll - yy * sRoll + xx);
						y1 = (int)(len * sRoll + yy * cRoll + clRt.Top + cy);
						if (deg != 0)
						{
							m_canvas.MoveTo(x0, y0);
							m_canvas.LineTo(x1, y1);
						}

						if ((deg % 100) == 0)
						{
							m_canvas.ExtTextOut(x0, y0, false, clRt.ToRectangle(), (deg / 10).ToString());
							m_canvas.ExtTextOut(x1, y1, false, clRt.ToRectangle(), (deg / 10).ToString());
						}
					}
				}
			}

			// Draw compass
			PaintCompass(new Point(xx, clRt.Top + cy), new PointF((float)cRoll, (float)sRoll), clRt.ToRectangle());

			///////////////////////////////////////////////////////
			// Black part for draw ---
			m_canvas.SetBrushColor(colText);

			///////////////////////////////////////////////////////
			// Scale for Raw
			///////////////////////////////////////////////////////
			#region Raw
			double deg0 = yaw;

			yy = clRt.Top + cy;

			// Same 11 roll ticks as BuildRound, around the smaller radius.
			for (deg = -60; deg <= 60; deg += ((deg < 30 && deg >= -30) ? 10 : 15))
			{
				if ((deg % 30) == 0) clRt.bottom = size + 13; else clRt.bottom = size + 7;
				double dd = (deg - deg0) * deg2rad;
				cRoll = Math.Cos(dd);
				sRoll = Math.Sin(dd);

				if (deg == 0)
				{
					clRt.bottom += 3;
					v = new Point[3];
					v[0] = new Point((int)(xx + size * sRoll), (int)(yy - size * cRoll));
					v[1] = new Point((int)(xx + clRt.bottom * sRoll + cRoll * 8), (int)(yy - clRt.bottom * cRoll + sRoll * 8));
					v[2] = new Point((int)(xx + clRt.bottom * sRoll - cRoll * 8), (int)(yy - clRt.bottom * cRoll - sRoll * 8));

					m_canvas.SetPenWidth(1);
					m_canvas.Polygon(v);
				}
				else
				{
					m_canvas.MoveTo((int)(xx + size * sRoll), (int)(yy - size * cRoll));
					m_canvas.LineTo((int)(xx + clRt.bottom * sRoll), (int)(yy - clRt.bottom * cRoll));
				}
			}
			m_canvas.SetPenWidth(1);
			#endregion

			///////////////////////////////////////////////////////
			// Paint Aircraft
			///////////////////////////////////////////////////////
			#region Aircraft
			double rollAngle = 100;

			Color colAircraft = Color.FromArgb(0x5c, 0xcc, 0xcc);
			m_canvas.SetPenColor(colAircraft);
			m_canvas.SetBrushColor(colAircraft);

			clRt.bottom = size + 7;

			cRoll = Math.Cos(rollAngle);
			sRoll = Math.Sin(rollAngle);

			Point[] vertex_2 = new Point[5];
			deg = 0;
			vertex_2[deg].X = (int)(xx + (size + 2) * sRoll - cRoll + 0.5); vertex_2[deg++].Y = (int)(yy - (size + 2) * cRoll - sRoll + 0.5);
			vertex_2[deg].X = (int)(xx + clRt.bottom * sRoll - cRoll * 4 + 0.5); vertex_2[deg++].Y = (int)(yy - clRt.bottom * cRoll - sRoll * 4 + 0.5);
			vertex_2[deg].X = (int)(xx + clRt.bottom * sRoll - cRoll * 8 + 0.5); vertex_2[deg++].Y = (int)(yy - clRt.bottom * cRoll - sRoll * 8 + 0.5);
			vertex_2[deg].X = (int)(xx + size * sRoll - cRoll * 8 + 0.5); vertex_2[deg++].Y = (int)(yy - size * cRoll - sRoll * 8 + 0.5);
			vertex_2[deg].X = (int)(xx + size * sRoll - cRoll + 0.5); vertex_2[deg++].Y = (int)(yy - size * cRoll - sRoll + 0.5);

			m_canvas.Polygon(vertex_2);

			vertex_2[deg = 0].X = (int)(xx + (size + 2) * sRoll + cRoll + 0.5); vertex_2[deg++].Y = (int)(yy - (size + 2) * cRoll + sRoll + 0.5);
			vertex_2[deg].X = (int)(xx + size * sRoll + cRoll + 0.5); vertex_2[deg++].Y = (int)(yy - size * cRoll + sRoll + 0.5);
			vertex_2[deg].X = (int)(xx + size * sRoll + cRoll * 8 + 0.5); vertex_2[deg++].Y = (int)(yy - size * cRoll + sRoll * 8 + 0.5);
			vertex_2[deg].X = (int)(xx + clRt.bottom * sRoll + cRoll * 8 + 0.5); vertex_2[deg++].Y = (int)(yy - clRt.bottom * cRoll + sRoll * 8 + 0.5);
			vertex_2[deg].X = (int)(xx + clRt.bottom * sRoll + cRoll * 4 + 0.5); vertex_2[deg++].Y = (int)(yy - clRt.bottom * cRoll + sRoll * 4 + 0.5);

			m_canvas.Polygon(vertex_2);

			#endregion

			///////////////////////////////////////////////////////
			// Yellow part for the Aircraft
			///////////////////////////////////////////////////////
			#region Indicator
			m_canvas.SetPenColor(colText);
			m_canvas.SetBrushColor(Globals.COLOR_TRANSPARENT);

			Point[] vertex_3 = new Point[3];
			vertex_3[0] = new Point(xx, clRt.Top + cy - size + 3);
			vertex_3[1] = new Point(xx - 12, clRt.Top + cy - size + 18);
			vertex_3[2] = new Point(xx + 12, clRt.Top + cy - size + 18);
			m_canvas.Polygon(vertex_3);

			xx += (int)deg0;

			vertex_3 = new Point[4];
			vertex_3[0] = new Point(xx - 12, clRt.Top + cy - size + 18);
			vertex_3[1] = new Point(xx + 12, clRt.Top + cy - size + 18);
			vertex_3[2] = new Point(xx + 12, clRt.Top + cy - size + 22);
			vertex_3[3] = new Point(xx - 12, clRt.Top + cy - size + 22);
			m_canvas.Polygon(vertex_3);

			///////////////////////////////////////////////////////////
			m_canvas.SetBrushColor(Color.FromArgb(0xf4, 0xe9, 0x31));
			m_canvas.SetPenColor(Color.FromArgb(0x7f, 0x7d, 0x2f));
			///////////////////////////////////////////////////////////

			size = clRt.Left + wingLen;
			// Same L-shaped wing markers and center square as BuildRound, placed on the
			// half-height horizon.
			vertex_3 = new Point[6];
			vertex_3[0] = new Point(size, yy - 4);
			vertex_3[1] = new Point(size, yy + 4);
			vertex_3[2] = new Point(size + wingLen, yy + 4);
			vertex_3[3] = new Point(size + wingLen, yy + 16);
			vertex_3[4] = new Point(size + wingLen + 8, yy + 16);
			vertex_3[5] = new Point(size + wingLen + 8, yy - 4);

			m_canvas.Polygon(vertex_3);

			size = clRt.Right - wingLen;
			vertex_3[0] = new Point(size, yy - 4);
			vertex_3[1] = new Point(size, yy + 4);
			vertex_3[2] = new Point(size - wingLen, yy + 4);
			vertex_3[3] = new Point(size - wingLen, yy + 16);
			vertex_3[4] = new Point(size - wingLen - 8, yy + 16);
			vertex_3[5] = new Point(size - wingLen - 8, yy - 4);

			m_canvas.Polygon(vertex_3);

			vertex_3 = new Point[4];
			xx = (clRt.Right + clRt.Left) >> 1;
			vertex_3[0] = new Point(xx + 4, yy - 4);
			vertex_3[1] = new Point(xx + 4, yy + 4);
			vertex_3[2] = new Point(xx - 4, yy + 4);
			vertex_3[3] = new Point(xx - 4, yy - 4);

			m_canvas.Polygon(vertex_3);
			#endregion
			///////////////////////////////////////////////////////

			/////////////////////////////////////////////////////////
			// End building graphic data
			/////////////////////////////////////////////////////////
			// Restore surface
			m_canvas.SetSurface(old);
			// Same restore order as BuildRound: surface first, then font, then dispose.
			oldFont.Select(ref m_canvas);
			surface.Dispose();

			staticImg = img;
		}

		/// <summary>
		/// Draws the rectangular layout. Two large half-planes, rotated by roll and offset by
		/// pitch, fill ground and sky across the bitmap. Then come the ladder, the compass, an
		/// arc-backed roll scale and flat two-tone wing and chevron markers.
		/// </summary>
		void BuildRect()
		{
			int cx, cy, size, wingLen, len, xx, yy, x0, y0, x1, y1, deg;
			double sRoll, cRoll, deg2rad = (2 * Math.PI) / 360;

			/////////////////////////////////////////////////////////
			// Make surface for only this symbol
			Bitmap img = new Bitmap(Width, Height);
			Graphics surface = Graphics.FromImage(img);
			Graphics old = m_canvas.GetSurface();
			m_canvas.SetSurface(surface);
			SeeFont oldFont = new SeeFont();
			oldFont.SetFrom(ref m_canvas);
			/////////////////////////////////////////////////////////

			double roll = 0.0, pitch = 0.0, yaw = 0.0;

			CRect clRt = new CRect(0, 0, Width, Height);

			// cx,cy : center of Raw and Roll circle
			// xx, yy : moving clRt for drawing Raw, Pitch
			// x0, y0, x1, y1 : point of indicator

			/////////////////////////////////////////////////////////
			// Generate graphic data
			cy = (int)(clRt.Height * 0.6);
			cx = clRt.Width >> 1;
			wingLen = clRt.Width >> 3;

			xx = clRt.Left + cx;
			yy = clRt.Top + cy;

			size = cy - 15;

			Color colText = m_canvas.GetTextColor();

			m_canvas.SetPenColor(colText);

			m_canvas.SetPenWidth(1);
			Point[] v = new Point[5];

			// Ground half-plane in horizon coordinates: 1000 pixels either side of the center and
			// 1000 below the horizon line, so its edges lie outside a smaller level symbol.
			v[0] = new Point(1000, 0);
			v[1] = new Point(-1000, 0);
			v[2] = new Point(-1000, 1000);
			v[3] = new Point(1000, 1000);
			v[4] = new Point(1000, 0);

			sRoll = Math.Sin(-roll * deg2rad);
			cRoll = Math.Cos(-roll * deg2rad);

			int ii;
			// Each corner is offset by -cy * pitch / 30 (cy pixels per 30 degrees, as on the
			// ladder), rotated by roll and moved to the horizon center. With roll and pitch at
			// zero, (1000, 0) lands at (1144, 153).
			for (ii = 0; ii < 5; ii++)
			{
				x0 = v[ii].X;
				y0 = (int)(v[ii].Y - (cy * pitch / 30.0));
				v[ii].X = (int)(x0 * cRoll - y0 * sRoll + xx);
				v[ii].Y = (int)(x0 * sRoll + y0 * cRoll + clRt.Top + cy);
			}

			///////////////////////////////////////////////////////
			// Paint the ground
			m_canvas.SetBrushColor(m_colGround);
			// Ground is drawn first and sky second; the two meet along the horizon.
			m_canvas.Polygon(v);

			///////////////////////////////////////////////////////
			// Paint the sky
			v[0] = new Point(1000, 0);
			v[1] = new Point(-1000, 0);
			v[2] = new Point(-1000, -1000);
			v[3] = new Point(1000, -1000);
			v[4] = new Point(1000, 0);

			for (ii = 0; ii < 5; ii++)
			{
				x0 = v[ii].X;
				y0 = (int)(v[ii].Y - (cy * pitch / 30.0));
				v[ii].X = (int)(x0 * cRoll - y0 * sRoll + xx);
				v[ii].Y = (int)(x0 * sRoll + y0 * cRoll + clRt.Top + cy);
			}

			m_canvas.SetBrushColor(m_colSky);
			m_canvas.Polygon(v);

			///////////////////////////////////////////////////////
			// Indicator ---
			m_canvas.SetBrushColor(colText);

			m_fontPitch.Select(ref m_canvas);
			// Same ladder as BuildRound, drawn over the half-planes.
			for (deg = -900; deg <= 900; deg += 25)
			{
				if (Math.Abs(deg / 10.0 + pitch) <= 20)
				{
					if ((deg % 100) == 0) len = 50;
					else if ((deg % 50) == 0) len = 20;
					else len = 10;

					if (len == 50 || ((len == 10) && Math.Abs(deg) <= 200) || ((len == 20) && (deg <= 250) && deg >= -450))
					{
						yy = (int)(-cy * (deg + 10 * pitch) / 300);
						x0 = (int)(-len * cRoll - yy * sRoll + xx);
						y0 = (int)(-len * sRoll + yy * cRoll + clRt.Top + cy);
						x1 = (int)(len * cRoll - yy * sRoll + xx);
						y1 = (int)(len * sRoll + yy * cRoll + clRt.Top + cy);
						if (deg != 0)
						{
							m_canvas.MoveTo(x0, y0);
							m_canvas.LineTo(x1, y1);
						}

						if ((deg % 100) == 0)
						{
							m_canvas.ExtTextOut(x0, y0, false, clRt.ToRectangle(), (deg / 10).ToString());
							m_canvas.ExtTextOut(x1, y1, false, clRt.ToRectangle(), (deg / 10).ToString());
						}
					}
				}
			}


			// Draw compass
			PaintCompass(new Point(xx, clRt.Top + cy), new PointF((float)cRoll, (float)sRoll), clRt.ToRectangle());

			///////////////////////////////////////////////////////
			// Black part for draw ---
			m_canvas.SetBrushColor(colText);

			///////////////////////////////////////////////////////
			// Arc for Raw
			///////////////////////////////////////////////////////
			#region Raw
			double deg0 = yaw;

			yy = clRt.Top + cy;
			// Outline of the roll scale: an arc of radius size around the horizon center, from -60
			// to +60 degrees less yaw, passed in radians.
			m_canvas.Arc(xx, yy, size, (float)((-60 - deg0) * deg2rad), (float)((60 - deg0) * deg2rad));

			for (deg = -60; deg <= 60; deg += ((deg < 30 && deg >= -30) ? 10 : 15))
			{
				if ((deg % 30) == 0) clRt.bottom = size + 13; else clRt.bottom = size + 7;
				double dd = (deg - deg0) * deg2rad;
				cRoll = Math.Cos(dd);
				sRoll = Math.Sin(dd);

				if (deg == 0)
				{
					clRt.bottom += 3;
					v = new Point[3];
					v[0] = new Point((int)(xx + size * sRoll), (int)(yy - size * cRoll));
					// Here the zero triangle is narrower, 12 pixels across its base.
					v[1] = new Point((int)(xx + clRt.bottom * sRoll + cRoll * 6), (int)(yy - clRt.bottom * cRoll + sRoll * 6));
					v[2] = new Point((int)(xx + clRt.bottom * sRoll - cRoll * 6), (int)(yy - clRt.bottom * cRoll - sRoll * 6));

					m_canvas.SetPenWidth(1);
					m_canvas.Polygon(v);
				}
				else
				{
					m_canvas.MoveTo((int)(xx + size * sRoll), (int)(yy - size * cRoll));
					m_canvas.LineTo((int)(xx + clRt.bottom * sRoll), (int)(yy - clRt.bottom * cRoll));
				}
			}
			m_canvas.SetPenWidth(1);
			#endregion

			///////////////////////////////////////////////////////
			// Paint Aircraft
			///////////////////////////////////////////////////////
			#region Aircraft
			double rollAngle = 100;

			Color colAircraft = Color.FromArgb(0x5c, 0xcc, 0xcc);
			m_canvas.SetPenColor(colAircraft);
			m_canvas.SetBrushColor(colAircraft);

			clRt.bottom = size + 7;

			cRoll = Math.Cos(rollAngle);
			sRoll = Math.Sin(rollAngle);

			Point[] vertex_2 = new Point[5];
			deg = 0;
			vertex_2[deg].X = (int)(xx + (size + 2) * sRoll - cRoll + 0.5); vertex_2[deg++].Y = (int)(yy - (size + 2) * cRoll - sRoll + 0.5);
			vertex_2[deg].X = (int)(xx + clRt.bottom * sRoll - cRoll * 4 + 0.5); vertex_2[deg++].Y = (int)(yy - clRt.bottom * cRoll - sRoll * 4 + 0.5);
			vertex_2[deg].X = (int)(xx + clRt.bottom * sRoll - cRoll * 8 + 0.5); vertex_2[deg++].Y = (int)(yy - clRt.bottom * cRoll - sRoll * 8 + 0.5);
			vertex_2[deg].X = (int)(xx + size * sRoll - cRoll * 8 + 0.5); vertex_2[deg++].Y = (int)(yy - size * cRoll - sRoll * 8 + 0.5);
			vertex_2[deg].X = (int)(xx + size * sRoll - cRoll + 0.5); vertex_2[deg++].Y = (int)(yy - size * cRoll - sRoll + 0.5);

			m_canvas.Polygon(vertex_2);

			vertex_2[deg = 0].X = (int)(xx + (size + 2) * sRoll + cRoll + 0.5); vertex_2[deg++].Y = (int)(yy - (size + 2) * cRoll + sRoll + 0.5);
			vertex_2[deg].X = (int)(xx + size * sRoll + cRoll + 0.5); vertex_2[deg++].Y = (int)(yy - size * cRoll + sRoll + 0.5);
			vertex_2[deg].X = (int)(xx + size * sRoll + cRoll * 8 + 0.5); vertex_2[deg++].Y = (int)(yy - size * cRoll + sRoll * 8 + 0.5);
			vertex_2[deg].X = (int)(xx + clRt.bottom * sRoll + cRoll * 8 + 0.5); vertex_2[deg++].Y = (int)(yy - clRt.bottom * cRoll + sRoll * 8 + 0.5);
			vertex_2[deg].X = (int)(xx + clRt.bottom * sRoll + cRoll * 4 + 0.5); vertex_2[deg++].Y = (int)(yy - clRt.bottom * cRoll + sRoll * 4 + 0.5);

			m_canvas.Polygon(vertex_2);

			#endregion

			///////////////////////////////////////////////////////
			// Yellow part for the Aircraft
			///////////////////////////////////////////////////////
			#region Indicator
			m_canvas.SetPenColor(colText);
			m_canvas.SetBrushColor(colText);

			// Filled top mark: tip 3 pixels inside radius size, with a 12-pixel base 12 pixels
			// lower.
			Point[] vertex_3 = new Point[3];
			vertex_3[0] = new Point(xx, clRt.Top + cy - size + 3);
			vertex_3[1] = new Point(xx - 6, clRt.Top + cy - size + 15);
			vertex_3[2] = new Point(xx + 6, clRt.Top + cy - size + 15);
			m_canvas.Polygon(vertex_3);

			xx += (int)deg0;

			// A trapezoid under the mark, 14 pixels wide at the top and 18 at the bottom, 3 pixels
			// tall.
			vertex_3 = new Point[4];
			vertex_3[0] = new Point(xx - 7, clRt.Top + cy - size + 18);
			vertex_3[1] = new Point(xx + 7, clRt.Top + cy - size + 18);
			vertex_3[2] = new Point(xx + 9, clRt.Top + cy - size + 21);
			vertex_3[3] = new Point(xx - 9, clRt.Top + cy - size + 21);
			m_canvas.Polygon(vertex_3);

			///////////////////////////////////////////////////////////
			m_canvas.SetPenColor(Color.Transparent);
			m_canvas.SetBrushColor(Color.FromArgb(0x7f, 0x7d, 0x2f));
			///////////////////////////////////////////////////////////
			xx = clRt.Left + cx;

			// xx was reset to the symbol center just above for the chevron. Each marker is drawn
			// twice: the darker half first, from the horizon down, then the yellow half.
			v = new Point[4];
			// Dark lower half of the left wing: from x = wingLen to 2 * wingLen - 5 at cy + 4,
			// tapering to a point at (2 * wingLen, cy). The defaults give 36 to 67, with the tip
			// at 72.
			size = clRt.Left + wingLen;
			v[0] = new Point(size, cy + 4);
			v[1] = new Point(size + wingLen - 5, cy + 4);
			v[2] = new Point(size + wingLen, cy);
			v[3] = new Point(size, cy);
			m_canvas.Polygon(v);

			// Mirror image measured from the right edge.
			size = clRt.Right - wingLen;
			v[0] = new Point(size, cy + 4);
			v[1] = new Point(size - wingLen + 5, cy + 4);
			v[2] = new Point(size - wingLen, cy);
			v[3] = new Point(size, cy);
			m_canvas.Polygon(v);

			// Dark chevron: a 100-pixel arrowhead with its tip 10 pixels below the horizon, its
			// notch at 18 and its outer points at 25.
			v[0] = new Point(xx, cy + 10);
			v[1] = new Point(xx + 50, cy + 25);
			v[2] = new Point(xx, cy + 18);
			v[3] = new Point(xx - 50, cy + 25);
			m_canvas.Polygon(v);

			///////////////////////////////////////////////////////////
			// Yellow part for the Aircraft
			///////////////////////////////////////////////////////////
			m_canvas.SetPenColor(Color.Transparent);
			// Yellow upper halves, drawn over the dark shapes.
			m_canvas.SetBrushColor(Color.FromArgb(0xf4, 0xe9, 0x31));
			///////////////////////////////////////////////////////////
			size = clRt.Left + wingLen;
			// Yellow upper half of the left wing: the same taper, but rising to cy - 4 instead of
			// falling to cy + 4.
			v[0] = new Point(size, cy - 4);
			v[1] = new Point(size + wingLen - 5, cy - 4);
			v[2] = new Point(size + wingLen, cy);
			v[3] = new Point(size, cy);
			m_canvas.Polygon(v);

			size = clRt.Right - wingLen;
			v[0] = new Point(size, cy - 4);
			v[1] = new Point(size - wingLen + 5, cy - 4);
			v[2] = new Point(size - wingLen, cy);
			v[3] = new Point(size, cy);
			m_canvas.Polygon(v);

			// The yellow chevron starts at the horizon itself. It covers the dark one down to its
			// own notch, so only a dark band along the lower edge stays visible.
			v[0] = new Point(xx, cy);
			v[1] = new Point(xx + 50, cy + 25);
			v[2] = new Point(xx, cy + 10);
			v[3] = new Point(xx - 50, cy + 25);
			m_canvas.Polygon(v);
			#endregion
			///////////////////////////////////////////////////////

			/////////////////////////////////////////////////////////
			// End building graphic data
			/////////////////////////////////////////////////////////
			// Restore surface
			m_canvas.SetSurface(old);
			// Same restore order as BuildRound: surface first, then font, then dispose.
			oldFont.Select(ref m_canvas);
			surface.Dispose();

			staticImg = img;
		}

		/// <summary>
		/// Draws a strip of heading labels and ticks through origin along the direction given by
		/// roll, the (cos, sin) pair of the roll angle, clipped to rc. Pen width, clip rectangle
		/// and font are saved at entry and restored at exit, so the build method's canvas state is
		/// unchanged afterwards.
		/// </summary>
		void PaintCompass(Point origin, PointF roll, Rectangle rc)
		{
			// Nothing is drawn while the compass is off or the symbol has no width.
			if (!m_bCompass || Width == 0) return;

			float scale = 0.0f;

			// The value fed to center below, in radians.
			double pitch = 1.11;

			Rectangle old = m_canvas.GetSDLClipRectangle();
			float pen = m_canvas.GetPenWidth();
			SeeFont f = new SeeFont();
			f.SetFrom(ref m_canvas);
			m_canvas.SetSDLClipRectangle(rc);
			m_canvas.SetPenWidth(3);
			m_fontCompass.Select(ref m_canvas);

			// With scale at zero, slant is zero and origin stays on the horizon center.
			float slant = (Bounds.Top - origin.Y) * scale / 20;
			origin.X += (int)(slant * -roll.Y);
			origin.Y += (int)(slant * roll.X);
			// Doubled roll vector; turned by 90 degrees it gives each tick 2 pixels on either side
			// of the strip.
			PointF tickRoll = new PointF(roll.X * 2, roll.Y * 2);

			// Half of the visible span in degrees: labels from center - 37.5 to center + 37.5 are
			// drawn.
			float bound = 37.5f;

			// Whole degrees plus 360, so i stays positive and i % 360 lands in 0 to 359. 1.11
			// radians rounds to 64, so center = 424.
			int center = (int)Math.Round(pitch * 180 / Math.PI) + 360;
			// First multiple of 30 at or past the left edge: ceil(386.5 / 30) * 30 = 390. With end
			// = 461, i takes 390, 420 and 450.
			int start = (int)(Math.Ceiling((center - bound) / 30d) * 30);
			int end = center + (int)bound;
			// Chosen so that the edge angle of 37.5 degrees lands exactly on the strip's half
			// width: 144 / tan(37.5 degrees), about 187.7 for a 288-wide rc.
			double dist = (rc.Width * 0.5) / Math.Tan(bound * DEG2RAD);
			for (int i = start; i < end; i += 30)
			{
				string s;
				int d = i % 360;
				// Multiples of 90 get compass letters and other values get their number; the
				// example prints 30, 60 and E.
				switch (d)
				{
					case 0: s = "N"; break;
					case 90: s = "E"; break;
					case 180: s = "S"; break;
					case 270: s = "W"; break;
					default: s = d.ToString(); break;
				}

				double angle = (i - center) * DEG2RAD;
				// Tangent projection spaces labels closer together near the center than at the
				// edges. In the example, -34, -4 and 26 degrees give offsets of -126, -13 and 91
				// pixels.
				int abs = (int)(Math.Tan(angle) * dist);
				PointF v = new PointF(origin.X + roll.X * abs, origin.Y + roll.Y * abs);
				// The label sits 2 pixels below its point on the strip.
				m_canvas.ExtTextOut((int)v.X, (int)v.Y + 2, true, rc, s);
				// The tick crosses the strip at right angles; with a level roll it runs from y + 2
				// up to y - 2.
				m_canvas.MoveTo((int)(v.X - tickRoll.Y), (int)(v.Y + tickRoll.X));
				m_canvas.LineTo((int)(v.X + tickRoll.Y), (int)(v.Y - tickRoll.X));
			}

			// Restores the caller's clip, pen width and font in reverse of the setup.
			m_canvas.SetSDLClipRectangle(old);
			m_canvas.SetPenWidth(pen);
			f.Select(ref m_canvas);
		}

		/// <summary>
		/// Any property change rebuilds the cached bitmap after the base has handled it.
		/// </summary>
		protected override void OnPropertyChanged()
		{
			base.OnPropertyChanged();
			BuildImage();
		}

		/// <summary>
		/// The bitmap is created at Width by Height, so a resize must rebuild it.
		/// </summary>
		protected override void OnSizeChanged(EventArgs e)
		{
			base.OnSizeChanged(e);
			BuildImage();
		}

		protected override void OnPaint(System.Drawing.Graphics g)
		{
			// Copies the cached image at its pixel size to the symbol's position; no drawing is
			// computed here.
			if (staticImg != null) g.DrawImageUnscaled(staticImg, this.Left, this.Top);
		}

		public override void ApplyDefaultStyle()
		{
			// Sets the canvas text defaults: outline flag, white, centered on the baseline, and a
			// 15-pixel font from the first family in LXFontLoader.pfc. The text color set here is
			// what FrontColor returns and what the builds draw with.
			m_canvas.SetTextFlags(FontFlags.FF_OUTLINE);
			m_canvas.SetTextColor(Globals.COLOR_WHITE);
			m_canvas.SetTextAlign(TextAlign.TA_CENTER | TextAlign.TA_BASELINE);
			m_canvas.fontSize = 15; m_canvas.SetFont(new Font(LXFontLoader.pfc.Families[0], (float)(m_canvas.fontSize), GraphicsUnit.Pixel));
		}

		protected internal override Style GetParentStyle()
		{
			return null;
		}

		public override void ReadXml(XmlReader reader)
		{
			// Base attributes are read first. Each attribute below falls back to the current value
			// when absent, so a partial element keeps the constructor defaults, except style,
			// which falls back to Rect.
			reader.MoveToContent();	ReadBaseAttr(reader);
			m_eStyle = Tools.ReadEnumAttrDef<AhrsStyle>(reader, "style", AhrsStyle.Rect);
			m_colSky = Tools.ReadColorAttrDef(reader, "sky", m_colSky);
			m_colGround = Tools.ReadColorAttrDef(reader, "ground", m_colGround);	
			m_fontPitch.FontSize    = Tools.ReadIntAttrDef(reader, "fpsize", m_fontPitch.fontSize);
			m_fontPitch.fflags = (FontFlags)Tools.ReadIntAttrDef(reader, "fpflags", (int)m_fontPitch.fflags);
			m_fontPitch.colorFont = Tools.ReadColorAttrDef(reader, "fpcolor", m_fontPitch.colorFont);
			m_bCompass = Tools.ReadBoolAttrDef(reader, "compass", m_bCompass);
			m_fontCompass.FontSize = Tools.ReadIntAttrDef(reader, "fcsize", m_fontCompass.fontSize);
			m_fontCompass.fflags = (FontFlags)Tools.ReadIntAttrDef(reader, "fcflags", (int)m_fontCompass.fflags);
			m_fontCompass.colorFont = Tools.ReadColorAttrDef(reader, "fccolor", m_fontCompass.colorFont);
			// The canvas font is read last, then the bitmap is rebuilt from everything just read.
			ReadFontXml(reader);
			BuildImage();
		}

		public override void WriteXml(XmlWriter writer)
		{
			// Attribute names here must match the ones ReadXml looks for. Style is written as its
			// integer value and colors as hex.
			writer.WriteStartElement("ahrssym");
			WriteBaseAttr(writer);
			writer.WriteAttributeString("style", ((int)m_eStyle).ToString());
			writer.WriteAttributeString("sky", Tools.ConvertToHex(m_colSky));
			writer.WriteAttributeString("ground", Tools.ConvertToHex(m_colGround));
			writer.WriteAttributeString("fpsize", m_fontPitch.fontSize.ToString());
			writer.WriteAttributeString("fpflags", ((int)m_fontPitch.fflags).ToString());
			writer.WriteAttributeString("fpcolor", Tools.ConvertToHex(m_fontPitch.colorFont));
			writer.WriteAttributeString("compass", Tools.BoolToString01(m_bCompass));
			writer.WriteAttributeString("fcsize", m_fontCompass.fontSize.ToString());
			writer.WriteAttributeString("fcflags", ((int)m_fontCompass.fflags).ToString());
			writer.WriteAttributeString("fccolor", Tools.ConvertToHex(m_fontCompass.colorFont));

			WriteFontXml(writer);
			writer.WriteEndElement();
		}

		public override string ToString()
		{
			return "AHRS";
		}
	}
}
