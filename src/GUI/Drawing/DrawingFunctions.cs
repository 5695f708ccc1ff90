namespace GalveDex.GUI.Drawing
{
	/// <summary>
	/// All members are static and keep no state. Each path builder returns a new GraphicsPath that
	/// the caller owns and must dispose.
	/// </summary>
	public class DrawingFunctions
	{
		#region Pure Colors
		/// <summary>
		/// Makes a <see cref="Color"/> darker with offset.
		/// </summary>
		/// <param name="c">Input Color.</param>
		/// <param name="offset"><see cref="byte"/> Offset. (from 0 to 255).</param>
		/// <returns>A new <see cref="Color"/>.</returns>
		public static System.Drawing.Color ColorDarker(System.Drawing.Color clr, byte offset)
		{
			// Alpha is kept as is, and only R, G and B are lowered by the offset.
			int A = clr.A;
			int R = clr.R - offset;
			int G = clr.G - offset;
			int B = clr.B - offset;
			// Each channel is clamped at 0 because Color.FromArgb throws for values below 0. For
			// example, R = 30 with offset 50 gives -20, which is stored as 0.
			if (R < 0) R = 0;
			if (G < 0) G = 0;
			if (B < 0) B = 0;
			return System.Drawing.Color.FromArgb(A, R, G, B);
		}
		
		/// <summary>
		/// Takes the factor as a whole percentage, so 25 becomes 0.25 before the double overload
		/// runs.
		/// </summary>
		public static System.Drawing.Color ColorMix(System.Drawing.Color c1, System.Drawing.Color c2, int fac)
		{
			return ColorMix(c1, c2, fac / 100.0);
		}
		
		/// <summary>
		/// Makes a linear interpolation between two colors.
		/// </summary>
		/// <param name="c1">First Color.</param>
		/// <param name="c2">Second Color.</param>
		/// <param name="fac">Interpolation Percentage</param>
		/// <returns>Interpolation between two <see cref="Color"/></returns>
		public static System.Drawing.Color ColorMix(System.Drawing.Color c1, System.Drawing.Color c2, double perc)
		{
			// A factor of 0 returns c1 and 1 returns c2. Outside 0..1 a channel can leave 0..255,
			// and Color.FromArgb then throws. Example: c1.R = 200, c2.R = 100 and perc 0.25 give
			// 200 * 0.75 + 100 * 0.25 = 175. The int cast truncates fractions.
			double perc1 = 1 - perc;
			double perc2 = perc;
			
			return System.Drawing.Color.FromArgb(
			                                     (int)((c1.A) * perc1 + (c2.A) * perc2),
			                                     (int)((c1.R) * perc1 + (c2.R) * perc2),
			                                     (int)((c1.G) * perc1 + (c2.G) * perc2),
			                                     (int)((c1.B) * perc1 + (c2.B) * perc2));
		}
		#endregion
		
		#region Rectangles/Points
		/// <summary>
		/// Gets a part of <see cref="RectangleF"/> centered inside
		/// another <see cref="RectangleF"/>, with the <see cref="Image"/> proportions.
		/// </summary>
		/// <param name="image"><see cref="Image"/> to get proportions.</param>
		/// <param name="rect"><see cref="RectangleF"/> to put the <see cref="Image"/>.</param>
		/// <returns><see cref="RectangleF"/> with the correct size and corrected position, centered.</returns>
		public static System.Drawing.RectangleF CenteredImageRectangle(System.Drawing.Image image, System.Drawing.RectangleF rect)
		{
			// With a null image the input rectangle is returned unchanged.
			System.Drawing.RectangleF ret = rect;
			if (image != null)
			{
				// Calculates the ratio
				System.Drawing.Size imageSize = image.Size;
				// The smaller ratio is used so the scaled image fits both dimensions and keeps its
				// aspect. Example: a 400x100 image in a 200x100 rect gives ratios 0.5 and 1.0, so
				// 0.5 is used and the result is 200x50.
				float minratio = System.Math.Min(rect.Width / imageSize.Width, rect.Height / imageSize.Height);
				
				// Calculates the new size based on the ratio
				ret.Width = (int)(imageSize.Width * minratio); // Width
				ret.Height = (int)(imageSize.Height * minratio); // Height
				
				// Calculates the position
				ret.X = rect.X + (rect.Width - ret.Width) / 2; // X
				ret.Y = rect.Y + (rect.Height - ret.Height) / 2; // Y
				
				return ret;
			}
			else return ret;
		}
		
		/// <summary>
		/// Calculates point in circunference.
		/// </summary>
		/// <param name="center">Center of Circumference</param>
		/// <param name="width">Width of bounding rectangle</param>
		/// <param name="height">Height of Bounding Rectangle</param>
		/// <param name="offset">Offset of Bounding Rectangle, from border</param>
		/// <param name="angle">Angle of point in circumference</param>
		/// <returns></returns>
		public static System.Drawing.PointF CalculateCircularPoint(System.Drawing.PointF center, float width, float height, float offset, double angle)
		{
			// The angle is in degrees. Because of 180 - angle, 0 lands directly above the center
			// (sin 180 = 0, cos 180 = -1) and 90 lands to its right, so angles grow clockwise on
			// screen. The horizontal and vertical radii differ when width and height differ, which
			// traces an ellipse.
			return new System.Drawing.PointF(
				center.X + (float)(((width / 2) - offset) * System.Math.Sin((System.Math.PI * (180 - angle) / 180))),
				center.Y + (float)(((height / 2) - offset) * System.Math.Cos((System.Math.PI * (180 - angle) / 180))));
		}
		#endregion
		
        /// <summary>
        /// Create a path for drawing a rounded rectangle.
        /// </summary>
		public static System.Drawing.Drawing2D.GraphicsPath CreatePath(System.Drawing.RectangleF rect, float roundness, GalveDex.GUI.EdgeRoundnessType roundnessType, GalveDex.GUI.RectangleUsageType usageType)
		{
			// If the usage is for filling, the result is unphysical.
			// So, to correct this, we need to scale up a little the
			// rectangle so the size fits.
			if (usageType == GalveDex.GUI.RectangleUsageType.Fill)
			{
				// X and Y move back by 1 while width and height grow by 1, so the right and bottom
				// edges stay put. Only the top and left edges move outward.
				rect = new System.Drawing.RectangleF(
					rect.X - 1,
					rect.Y - 1,
					rect.Width + 1,
					rect.Height + 1
				);
				
				roundness += 2;
			}
			
			// The roundness of the edges may be too big for the area represented
			// by the rectangle, so we need to adjust
			if (rect.Width < roundness) roundness = rect.Width / 2;
			// Height is checked after width, so it wins when both apply. Example: a 10x4 rect with
			// roundness 12 becomes 5, then 2.
			if (rect.Height < roundness) roundness = rect.Height / 2;
			
			// Every branch below either assigns this or throws.
			System.Drawing.Drawing2D.GraphicsPath path;
			
			// If the roundness is too small on both measures need to recalculate
			// The drawing procedure is faster, so we need as these be smaller
			if (roundness < 0.5)
				path = GalveDex.GUI.Drawing.DrawingFunctions.CreateRectanglePath(rect);
			else switch(roundnessType)
			{
				case GalveDex.GUI.EdgeRoundnessType.None:
					path = GalveDex.GUI.Drawing.DrawingFunctions.CreateRectanglePath(rect);
					break;
					
				case GalveDex.GUI.EdgeRoundnessType.Top:
					path = GalveDex.GUI.Drawing.DrawingFunctions.CreateSimetricalTopRoundRectanglePath(rect, roundness);
					break;
					
				case GalveDex.GUI.EdgeRoundnessType.Bottom:
					path = GalveDex.GUI.Drawing.DrawingFunctions.CreateSimetricalBottomRoundRectanglePath(rect, roundness);
					break;
					
				case GalveDex.GUI.EdgeRoundnessType.All:
					path = GalveDex.GUI.Drawing.DrawingFunctions.CreateSimetricalRoundRectanglePath(rect, roundness);
					break;
					
				case GalveDex.GUI.EdgeRoundnessType.Left:
					path = GalveDex.GUI.Drawing.DrawingFunctions.CreateSimetricalLeftRoundRectanglePath(rect, roundness);
					break;
					
				case GalveDex.GUI.EdgeRoundnessType.Right:
					path = GalveDex.GUI.Drawing.DrawingFunctions.CreateSimetricalRightRoundRectanglePath(rect, roundness);
					break;
					
				// This is reached for values outside the named members, such as an integer cast to
				// the enum.
				default: throw new System.Exception("Undefined edge roundess.");
			}
			
			return path;
		}
		
		#region Old Drawing Methods
		/// <summary>
        /// Create a path for drawing a rectangle.
        /// </summary>
        public static System.Drawing.Drawing2D.GraphicsPath CreateRectanglePath(System.Drawing.RectangleF rectangle)
        {
            System.Drawing.Drawing2D.GraphicsPath path = new System.Drawing.Drawing2D.GraphicsPath();
            path.AddRectangle(rectangle);
            return path;
        }
        
        /// <summary>
        /// Create a path for drawing a rounded corners, simetrical top rectangle.
        /// </summary>
        public static System.Drawing.Drawing2D.GraphicsPath CreateSimetricalTopRoundRectanglePath(System.Drawing.RectangleF rectangle, float radius)
        {
        	// Segments in one figure are joined by straight lines. This supplies the top edge
        	// between the arcs and the right side down to the bottom line. CloseFigure then adds
        	// the left side.
        	System.Drawing.Drawing2D.GraphicsPath path = new System.Drawing.Drawing2D.GraphicsPath();
        	float L = rectangle.Left;
        	float T = rectangle.Top;
        	float W = rectangle.Width;
        	float H = rectangle.Height;
        	
        	// An arc from 180 sweeping 90 degrees runs from the left middle of its 2r box to the
        	// top middle.
        	path.AddArc(L, T, 2 * radius, 2 * radius, 180, 90);
        	path.AddArc(L + W - 2 * radius, T, 2 * radius, 2 * radius, 270, 90);
        	path.AddLine(L + W, T + H, L, T + H);
			path.CloseFigure();
			
			return path;
        }
        
        /// <summary>
        /// Create a path for drawing a rounded corners, simetrical bottom rectangle.
        /// </summary>
        public static System.Drawing.Drawing2D.GraphicsPath CreateSimetricalBottomRoundRectanglePath(System.Drawing.RectangleF rectangle, float radius)
        {
        	// The top edge is added first, the right side comes from the join into the first arc,
        	// and CloseFigure adds the left side back to the start.
        	System.Drawing.Drawing2D.GraphicsPath path = new System.Drawing.Drawing2D.GraphicsPath();
        	float L = rectangle.Left;
        	float T = rectangle.Top;
        	float W = rectangle.Width;
        	float H = rectangle.Height;
        	
        	path.AddLine(L, T, L + W, T);
        	path.AddArc(L + W - 2 * radius, T + H - 2 * radius, 2 * radius, 2 * radius, 0, 90);
        	path.AddArc(L, T + H - 2 * radius, 2 * radius, 2 * radius, 90, 90);
        	path.CloseFigure();
        	
        	return path;
        }
        
        /// <summary>
        /// Create a path for drawing a rounded left, simetrical rectangle.
        /// </summary>
        public static System.Drawing.Drawing2D.GraphicsPath CreateSimetricalLeftRoundRectanglePath(System.Drawing.RectangleF rectangle, float radius)
        {
        	// Only the left corners are arcs. The top edge comes from the join into the right-hand
        	// line, the bottom edge from the join into the lower arc, and CloseFigure closes the
        	// left side.
        	System.Drawing.Drawing2D.GraphicsPath path = new System.Drawing.Drawing2D.GraphicsPath();
        	float L = rectangle.Left;
        	float T = rectangle.Top;
        	float W = rectangle.Width;
        	float H = rectangle.Height;
        	
        	path.AddArc(L, T, 2 * radius, 2 * radius, 180, 90);
        	path.AddLine(L + W, T, L + W, T + H);
        	path.AddArc(L, T + H - 2 * radius, 2 * radius, 2 * radius, 90, 90);
        	path.CloseFigure();
        	
			return path;
        }
        
        /// <summary>
        /// Create a path for drawing a rounded right, simetrical rectangle.
        /// </summary>
        public static System.Drawing.Drawing2D.GraphicsPath CreateSimetricalRightRoundRectanglePath(System.Drawing.RectangleF rectangle, float radius)
        {
        	// This mirrors the left-rounded version. Only the right corners are arcs, and
        	// CloseFigure closes the left edge.
        	System.Drawing.Drawing2D.GraphicsPath path = new System.Drawing.Drawing2D.GraphicsPath();
        	float L = rectangle.Left;
        	float T = rectangle.Top;
        	float W = rectangle.Width;
        	float H = rectangle.Height;
        	
        	path.AddArc(L + W - 2 * radius, T, 2 * radius, 2 * radius, 270, 90);
        	path.AddArc(L + W - 2 * radius, T + H - 2 * radius, 2 * radius, 2 * radius, 0, 90);
        	path.AddLine(L, T + H, L, T);
        	path.CloseFigure();
        	
        	return path;
        }
        
        /// <summary>
        /// Create a path for drawing a rounded, simetrical rectangle.
        /// </summary>
        public static System.Drawing.Drawing2D.GraphicsPath CreateSimetricalRoundRectanglePath(System.Drawing.RectangleF rectangle, float radius)
        {
        	System.Drawing.Drawing2D.GraphicsPath path = new System.Drawing.Drawing2D.GraphicsPath();
			float L = rectangle.Left;
        	float T = rectangle.Top;
        	float W = rectangle.Width;
        	float H = rectangle.Height;
        	// The radius is turned into a diameter here, so the arc calls below use it directly as
        	// the box size.
        	radius *= 2;
        	
        	path.AddArc(L, T, radius, radius, 180, 90);
        	path.AddArc(L + W - radius, T, radius, radius, 270, 90);
        	path.AddArc(L + W - radius, T + H - radius, radius, radius, 0, 90);
        	path.AddArc(L, T + H - radius, radius, radius, 90, 90);
        	path.CloseFigure();
			
        	return path;
        }
        
        /// <summary>
        /// Create a path for drawing a rounded, reayl rectangle.
        /// </summary>
        public static System.Drawing.Drawing2D.GraphicsPath CreateRoundRectangle(System.Drawing.RectangleF rectangle, int radius)
        {
        	System.Drawing.Drawing2D.GraphicsPath path = new System.Drawing.Drawing2D.GraphicsPath();
        	float L = rectangle.Left;
        	float T = rectangle.Top;
        	float W = rectangle.Width;
        	float H = rectangle.Height;
        	// The shift doubles the radius into a diameter. For example, radius 4 gives D = 8, the
        	// size of each corner's arc box.
        	int D = radius << 1;
        	
        	path.AddArc(L, T, D, D, 180, 90);
			path.AddLine(L + D, T, L + W - D, T);
			path.AddArc(L + W - D, T, D, D, 270, 90);
			path.AddLine(L + W, T + D, L + W, T + H - D);
			path.AddArc(L + W - D, T + H - D, D, D, 0, 90);
			path.AddLine(L + W - D, T + H, L + D, T + H);
			path.AddArc(L, T + H - D, D, D, 90, 90);
			path.AddLine(L, T + H - D, L, T + D);
			path.CloseFigure();
			
			return path;
        }
        
        
        /// <summary>
        /// Create a path for drawing a rounded top, real rectangle.
        /// </summary>
        public static System.Drawing.Drawing2D.GraphicsPath CreateTopRoundRectangle(System.Drawing.RectangleF rectangle, int radius)
        {
        	System.Drawing.Drawing2D.GraphicsPath path = new System.Drawing.Drawing2D.GraphicsPath();
        	float L = rectangle.Left;
        	float T = rectangle.Top;
        	float W = rectangle.Width;
        	float H = rectangle.Height;
        	// Only the top corners are arcs. The lower part is three explicit straight lines.
        	int D = radius << 1;
        	
        	path.AddArc(L, T, D, D, 180, 90);
			path.AddLine(L + D, T, L + W - D, T);
			path.AddArc(L + W - D, T, D, D, 270, 90);
			path.AddLine(L + W, T + D, L + W, T + H);
			path.AddLine(L + W, T + H, L, T + H);
			path.AddLine(L, T + H, L, T + D);
			path.CloseFigure();
			
			return path;
        }
        
        /// <summary>
        /// Create a path for drawing a rounded bottom, real rectangle.
        /// </summary>
        public static System.Drawing.Drawing2D.GraphicsPath CreateBottomRoundRectangle(System.Drawing.RectangleF rectangle, int radius)
        {
        	System.Drawing.Drawing2D.GraphicsPath path = new System.Drawing.Drawing2D.GraphicsPath();
        	float L = rectangle.Left;
        	float T = rectangle.Top;
        	float W = rectangle.Width;
        	float H = rectangle.Height;
        	// Only the bottom corners are arcs. The top edge and upper sides are explicit lines.
        	int D = radius << 1;
        	
        	path.AddLine(L, T, L + W, T);
			path.AddLine(L + W, T, L + W, T + H - D);
			path.AddArc(L + W - D, T + H - D, D, D, 0, 90);
			path.AddLine(L + W - D, T + H, L + D, T + H);
			path.AddArc(L, T + H - D, D, D, 90, 90);
			path.AddLine(L, T + H - D, L, T);
			path.CloseFigure();
			
			return path;
        }
        
        /// <summary>
		/// Create a path for drawing a rounded, real and bezier-sharp rectangle.
		/// </summary>
		/// <param name="topLeft">Top-Left Bezier percentage</param>
		/// <param name="topRight">Top-Right Bezier percentage</param>
		/// <param name="bottomRight">Bottom-Right Bezier percentage</param>
		/// <param name="bottomLeft">Bottom-Left Bezier Percentage</param>
		public static System.Drawing.Drawing2D.GraphicsPath CreateRoundBezierRectangle(
			System.Drawing.RectangleF rect,
			float topLeft, float topRight,
			float bottomRight, float bottomLeft)
		{
			float L = rect.X;
			float T = rect.Y;
			float W = rect.Width;
			float H = rect.Height;
			
			System.Drawing.Drawing2D.GraphicsPath path = new System.Drawing.Drawing2D.GraphicsPath();
			
			// Each corner value is a distance in the rect's units, not a ratio. With 4, the
			// top-left curve runs from (L, T+4) to (L+4, T) and is pulled toward the corner point
			// (L, T).
			path.AddBezier(L, T + topLeft,
			               L, T,
			               L + topLeft, T,
			               L + topLeft, T);
			
			path.AddLine(L + topLeft, T, L + W - topRight, T);
			
			path.AddBezier(L + W - topRight, T,
			               L + W - topRight, T,
			               L + W, T,
			               L + W, T + topRight);
			
			path.AddLine(L + W, T + topRight, L + W, T + H - bottomRight);
			
			path.AddBezier(L + W, T + H - bottomRight,
			               L + W, T + H,
			               L + W - bottomRight, T + H,
			               L + W - bottomRight, T + H);
			
			path.AddLine(L + W - bottomRight, T + H, L + bottomLeft, T + H);
			
			path.AddBezier(L + bottomLeft, T + H,
			               L, T + H,
			               L, T + H - bottomLeft,
			               L, T + H - bottomLeft);
			
			// This last line ends at the first curve's start point, so the outline returns to
			// where it began even though CloseFigure is not called.
			path.AddLine(L, T + H - bottomLeft, L, T + topLeft);
			
			return path;
		}
		
		/// <summary>
		/// Create a path for drawing a rounded, real and bezier-sharp rectangle.
		/// </summary>
		/// <param name="radius">Radius</param>
		public static System.Drawing.Drawing2D.GraphicsPath CreateRoundBezierRectangle(System.Drawing.RectangleF rectangle, int radius)
		{
			// Applies the same corner size to all four corners.
			return CreateRoundBezierRectangle(rectangle, radius, radius, radius, radius);
		}
		
		/// <summary>
		/// Add a Quadratic Bezier Line to the <see cref="GraphicsPath"/>,
		/// subdividing it in 4 lines.
		/// </summary>
		/// <param name="path">Path to put the Bezier's 4 lines.</param>
		/// <param name="x1">Start Point X</param>
		/// <param name="y1">Start Point Y</param>
		/// <param name="x2">Auxiliar Point X</param>
		/// <param name="y2">Auxiliar Point Y</param>
		/// <param name="x3">End Point X</param>
		/// <param name="y3">End Point Y</param>
		public static void AddQuadraticBezier(ref System.Drawing.Drawing2D.GraphicsPath path,
		                                      float x1, float y1, float x2, float y2, float x3, float y3)
		{
			// Raises a quadratic curve to an exact cubic. Each cubic control point is P0/3 + 2P1/3
			// or P2/3 + 2P1/3. Example: (0,0), (3,3), (6,0) gives control points (2,2) and (4,2).
			path.AddBezier(x1, y1,
			               (2.0f / 3.0f) * x2 + x1 / 3, (2.0f / 3.0f) * y2 + y1 / 3,
			               (2.0f / 3.0f) * x2 + x3 / 3, (2.0f / 3.0f) * y2 + y3 / 3,
			               x3, y3);
		}
        #endregion
    }
}
