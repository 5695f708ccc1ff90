/*
 * Two polygon symbols for a page: a plane marker and an orientation arrow. The plane marker keeps
 * two reference points, North and Track, each a possible centre of the control; EditPos chooses
 * which one Location follows. Moving the control rewrites the active point, and resizing recentres
 * the control on it; both then ask rose symbols on the same parent to realign. Painting draws the
 * outline chosen from Planes, an optional wind arrow, and a translucent copy at the other
 * reference point. Both symbols store their state as XML attributes.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;
using backend;
using GalveDex.Core;
using GalveDex.Drawing;
using GalveDex.Core.Converters;
using GalveDex.Core.Enums;
using GalveDex.FileFormat;
using GalveDex.GUI.Drawing;
using GalveDex.GUI.Forms;
using GalveDex.Language;
using GalveDex.Symbols.Base;
using GalveDex.XML.Structure;
using GalveDex.XML.Structure.Base;

namespace GalveDex.Symbols
{
	[Serializable]
	public class PlaneSym : PolySym
	{
		#region Properties
		
		/// <summary>
		/// The symbol is square, so one value sets both sides; BoundsSpecified.Size makes SetBounds
		/// ignore the 0,0 position, and OnResize then recentres the control on the active reference
		/// point.
		/// </summary>
		[Browsable(true), SRCategory("Category_Layout"), SRDisplayName("DisplayName_WidthHeight")]
		public int WidthHeight
		{
			get { return Width; }
			set { SetBounds(0, 0, value, value, BoundsSpecified.Size); }
		}

		[Browsable(true), SRCategory("Category_Layout"), SRDisplayName("DisplayName_North")]
		public Point North
		{
			get { return m_refNorth; }
			set
			{
				// The callback moves the control only in North mode, putting its centre on the new
				// point; e.g. North (200,150) with size 35 gives Location (200-17, 150-17) =
				// (183,133).
				SetProperty("North", ref m_refNorth, value, new MethodInvoker(delegate { if (m_editNorth) Location = new Point(m_refNorth.X - WidthHeight / 2, m_refNorth.Y - WidthHeight / 2); }));
			}
		}
		[Browsable(true), SRCategory("Category_Layout"), SRDisplayName("DisplayName_Track")]
		public Point Track
		{
			get { return m_refTrack; }
			set
			{
				// Counterpart of North: the control follows a new Track point only while Track is
				// the edited position.
				SetProperty("Track", ref m_refTrack, value, new MethodInvoker(delegate { if (!m_editNorth) Location = new Point(m_refTrack.X - WidthHeight / 2, m_refTrack.Y - WidthHeight / 2); }));
			}
		}

		[Browsable(true), SRDisplayName("DisplayName_PlaneStyle"), SRDescription("Description_AppearanceOfThePlane")]
		public PlaneStyle PlaneStyle
		{
			get { return style; }
			set { SetProperty("PlaneStyle", ref style, value, new MethodInvoker(OnPlaneStyleChanged)); }
		}

		[Browsable(true), TypeConverter(typeof(ShowHideConverter)), SRDisplayName("SR__Wind"), SRDescription("Description_Wind")]
		public bool Wind
		{
			get { return m_bWind; }
			set { SetProperty("Wind", ref m_bWind, value, null); }
		}

		[Browsable(true), Category("Editor"), DisplayName("Edit Position")]
		public PlanePosition EditPos
		{
			get { return m_editNorth ? PlanePosition.North : PlanePosition.Track; }
			// The mode is stored as a bool where true means North; switching mode jumps the
			// control so its centre lands on the newly chosen reference point.
			set { SetProperty("EditPos", ref m_editNorth, value == PlanePosition.North, new MethodInvoker(delegate { Location = m_editNorth ? new Point(m_refNorth.X - WidthHeight / 2, m_refNorth.Y - WidthHeight / 2) : new Point(m_refTrack.X - WidthHeight / 2, m_refTrack.Y - WidthHeight / 2); })); }
		}
		#endregion
		#region Fields
		/// <summary>
		/// Filled by PaintWind on each paint with six points: the first four form the arrowhead
		/// polygon and the sixth is where the wind label is drawn.
		/// </summary>
		private Point[] windPoints = null; 
		/// <summary>
		/// Result of CalcPoints taken at the start of each paint; PaintWind uses its width and
		/// height to place the wind arrow.
		/// </summary>
		protected CRect m_rcWind;

		/// <summary>
		/// North and Track are centres in the same coordinates as Location; m_editNorth picks which
		/// of the two the control currently sits on.
		/// </summary>
		protected Point m_refNorth;
		protected Point m_refTrack;
		protected bool m_editNorth;
		
		protected PlaneStyle style = PlaneStyle.GliderPlane1;

		protected bool	m_bWind = false;
		#endregion

		/// <summary>
		/// Device defaults are applied first and then partly overridden. Location and Size are
		/// hidden from the property grid because North, Track and WidthHeight take their place.
		/// Both reference points start at screen centre, with Track 30 pixels lower. Location is
		/// assigned last, in North mode, so OnMove recomputes the same North and shifts Track by
		/// zero.
		/// </summary>
		public PlaneSym(PageBase parentPage) : base(parentPage, true, 35, 35)
		{
			Device.PlaneSymDefaults(this);
			
			visibleProperties.Remove("UseParentStyle");
			visibleProperties.Remove("CurrentStyle");
			visibleProperties.Remove("Location");
			visibleProperties.Remove("Size");
			
			visibleProperties.Add("FontSize");
			visibleProperties.Add("PlaneStyle");
			visibleProperties.Add("Wind");
			visibleProperties.Add("North");
			visibleProperties.Add("Track");
			visibleProperties.Add("WidthHeight");
			visibleProperties.Add("EditPos");
				
			SquareSized = true;

			MinimumSize = new Size(18, 18);
			MaximumSize = new Size(100, 100);

			// Loads the outline for the initial style before any paint can happen.
			OnPlaneStyleChanged();

			//Text Settings
			FontSize = 12;
			FontFlags = FontFlags.FF_OUTLINE2;
			TextAlignment = TextAlign.TA_CENTER | TextAlign.TA_BASELINE;

			m_refNorth = new Point(Device.ScreenSize.Width / 2, Device.ScreenSize.Height / 2);
			m_refTrack = new Point(Device.ScreenSize.Width / 2, Device.ScreenSize.Height / 2 + 30);
			m_editNorth = true;
			Location = new Point(m_refNorth.X - WidthHeight / 2, m_refNorth.Y - WidthHeight / 2);
		}

		/// <summary>
		/// Keeps the active reference point at the control's centre. In North mode Track is carried
		/// along by the same offset, so the two markers keep their spacing; e.g. North moving from
		/// (100,100) to (110,95) takes Track from (100,130) to (110,125). In Track mode only Track
		/// changes and North stays put.
		/// </summary>
		protected override void OnMove(EventArgs e)
		{
			if (m_editNorth)
			{
				Point point = m_refNorth;
				m_refNorth = new Point(Location.X + WidthHeight / 2, Location.Y + WidthHeight / 2);
				m_refTrack = new Point(m_refNorth.X - point.X + m_refTrack.X, m_refNorth.Y - point.Y + m_refTrack.Y);
			}
			else
			{
				m_refTrack = new Point(Location.X + WidthHeight / 2, Location.Y + WidthHeight / 2);
			}
			if (Parent != null)
			{
				// Rose symbols on the same parent that are not in detached mode are realigned to
				// the plane's new position.
				foreach (NavSym sym in Parent.Controls)
				{
					RoseSym rs = sym as RoseSym;
					if ((rs != null) && !rs.DetachecMode)
						rs.AlignSymbol(this);
				}
			}
			base.OnMove(e);
		}

		/// <summary>
		/// Unlike OnMove, a resize leaves the active reference point fixed and moves the control so
		/// its centre stays on that point.
		/// </summary>
		protected override void OnResize(EventArgs e)
		{
			if (m_editNorth)
				Location = new Point(m_refNorth.X - WidthHeight / 2, m_refNorth.Y - WidthHeight / 2);
			else
				Location = new Point(m_refTrack.X - WidthHeight / 2, m_refTrack.Y - WidthHeight / 2);
			if (Parent != null)
			{
				foreach (NavSym sym in Parent.Controls)
				{
					// Here every rose symbol on the parent is realigned, whether or not it is in
					// detached mode.
					if(sym as RoseSym != null)((RoseSym)sym).AlignSymbol(this);
				}
			}
			base.OnResize(e);
		}
		protected override void OnPaint(Graphics g)
		{
			// m_rcWind has to be computed before PaintWind, which reads its size.
			m_rcWind = CalcPoints(0, 1);
			base.OnPaint(g);
			if (m_bWind)
			{
				PaintWind();

				// Only the first four wind points make the arrowhead; the sixth point anchors the
				// fixed label text.
				Point[] arrowPoints = new Point[4];
				Array.Copy(windPoints, arrowPoints, 4);
				m_canvas.Polygon(arrowPoints);
				m_canvas.ExtTextOut(windPoints[5].X, windPoints[5].Y, false, Rectangle.Empty, "25");
			}

			// Draws the other position as a translucent copy, offset by the distance between the
			// two points; the state of g is saved before and restored afterwards.
			if (m_refTrack != m_refNorth)
			{
				System.Drawing.Drawing2D.GraphicsState state = g.Save();
				if (m_editNorth)
					g.TranslateTransform(m_refTrack.X - m_refNorth.X, m_refTrack.Y - m_refNorth.Y);
				else
					g.TranslateTransform(m_refNorth.X - m_refTrack.X, m_refNorth.Y - m_refTrack.Y);

				// Canvas colors are saved and restored around the translucent pass so its alpha
				// values do not carry into later painting.
				Color oldBrushCol = m_canvas.GetBrushColor();
				Color oldPenCol = m_canvas.GetPenColor();
				m_canvas.SetBrushColor(Color.FromArgb(30, 0, 0, 0));
				m_canvas.SetPenColor(Color.FromArgb(200, 0, 0, 0));
				base.OnPaint(g);
				m_canvas.SetPenColor(oldPenCol);
				m_canvas.SetBrushColor(oldBrushCol);

				g.Restore(state);
			}
		}

		protected void OnPlaneStyleChanged()
		{
			short[] list;
			// The style's numeric value indexes Planes directly; a value of 4 or more throws an
			// IndexOutOfRangeException.
			list = Planes[(uint)style];
			SetPoints(list);
		}

		/// <summary>
		/// Location that would centre the control inside its parent, or on the screen when there is
		/// no parent.
		/// </summary>
		private Point Center()
		{
			Point center;

			if (Parent == null)
				center = new Point(Device.ScreenSize.Width / 2 - Width / 2, Device.ScreenSize.Height / 2 - Height / 2);
			else
				center = new Point(Parent.Width / 2 - Width / 2, Parent.Height / 2 - Height / 2);

			return center;
		}

		/// <summary>
		/// Builds windPoints by rotating and scaling a small arrow template around a point offset
		/// from the control's centre. Every "0 * Math.PI / 2.0" term is zero, so the angle stays at
		/// 0.8π and the rotation terms collapse: cx is the centre x plus d/2, and cy is the centre
		/// y minus e/2. With cos(0.8π) ≈ -0.81 the arrow ends up below the centre; e.g. a 40-wide
		/// wind rectangle gives d ≈ 23.5, which shifts cx right by about 12.
		/// </summary>
		private void PaintWind()
		{
			short[][] arrowPointsShape = new short[][]{
				new short[] { 0, 0 },new short[] { -10, 30 },new short[] { 0, 30 },new short[] { 10, 30 },new short[] { 0, 0 },new short[] { 0, 55 }
			};
			
			double fangle = Math.PI * 0.8 - 0 * Math.PI / 2.0;

			// the distance of compass panel center to its canvas edge
			double d = m_rcWind.Width * Math.Sin(fangle);
			double e = m_rcWind.Height * Math.Cos(fangle) - 5;//giving it some offset NESW

			int cx = (short)Math.Ceiling(
				(d * Math.Cos(0 * Math.PI / 2.0) + e * Math.Sin(0 * Math.PI / 2.0))
				+ Bounds.Left + Bounds.Right) >> 1;
			int cy = (short)Math.Ceiling(
				(d * Math.Sin(0 * Math.PI / 2.0) - e * Math.Cos(0 * Math.PI / 2.0))
				+ Bounds.Top + Bounds.Bottom) >> 1;

			// The template is scaled to the control width at 80 units per width, so a 40-pixel
			// control halves the template coordinates.
			double templateScale = (double)Bounds.Width / 80;
			d = Math.Sin(fangle) * templateScale;
			e = Math.Cos(fangle) * templateScale;

			windPoints = new Point[arrowPointsShape.Length];
			for (int i = 0; i < windPoints.Length; i++)
			{
				// Rotates each template point (x,y) by the scaled sine and cosine and then adds
				// the offset centre.
				windPoints[i].X = (short)Math.Ceiling(
					arrowPointsShape[i][0] * e + arrowPointsShape[i][1] * d + cx);
				windPoints[i].Y = (short)Math.Ceiling(
					arrowPointsShape[i][0] * d - arrowPointsShape[i][1] * e + cy);
			}
		}

		/// <summary>
		/// Outlines indexed by the numeric PlaneStyle value; PflauSym also uses entry 1.
		/// </summary>
		public static readonly short[][] Planes = new short[][]{
			//Low Wing
			new short[]{0,60,10,32,70,0,70,-10,10,0,10,-30,30,-40,30,-50,-30,-50,-30,-40,-10,-30,-10,0,-70,-10,-70,0,-10,32},
			//High Wing
			new short[]{2,24,4,6,42,6,60,0,60,-6,4,-6,4,-36,20,-42,20,-45,-20,-45,-20,-42,-4,-36,-4,-6,-60,-6,-60,0,-42,6,-4,6,-2,24},
			//Power Plane
			new short[]{1,1,14,1,14,-1,1,-1,1,-10,4,-10,4,-12,-4,-12,-4,-10,-1,-10,-1,-1,-14,-1,-14,1,-1,1,-1,5,1,5,1,1},
			//Heli
			new short[]{5,60,5,20,60,20,60,10,5,10,5,-60,-5,-60,-5,10,-60,10,-60,20,-5,20,-5,60,5,60}
		};

		#region XML
		protected internal override GalveDex.Symbols.Base.Style GetParentStyle()
		{
			return null;
		}
		/// <summary>
		/// x0/y0 restore North and x1/y1 restore Track, but only x0 or y0 count as a saved
		/// position. The style attribute is parsed with no null check, so if it is absent
		/// uint.Parse throws. Setting PlaneStyle reloads the outline. With no saved position North
		/// is taken from the current control centre; otherwise the control is moved onto North, and
		/// since Track's offset comes from the difference to the already-read North, Track is left
		/// unchanged.
		/// </summary>
		public override void ReadXml(XmlReader reader)
		{
			bool hasPos = false;

			reader.MoveToContent();

			ReadBaseAttr(reader);
			ReadColorAttr(reader);

			string att_x0 = reader.GetAttribute("x0");
			if (att_x0 != null)
			{
				m_refNorth.X = int.Parse(att_x0);
				hasPos = true;
			}

			string att_y0 = reader.GetAttribute("y0");
			if (att_y0 != null)
			{
				m_refNorth.Y = int.Parse(att_y0);
				hasPos = true;
			}

			string att_x1 = reader.GetAttribute("x1");
			if (att_x1 != null)
			{
				m_refTrack.X = int.Parse(att_x1);
			}

			string att_y1 = reader.GetAttribute("y1");
			if (att_y1 != null)
			{
				m_refTrack.Y = int.Parse(att_y1);
			}
			
			string att_Wind = reader.GetAttribute("wind");
			if (att_Wind != null)
				m_bWind = GalveDex.Core.Tools.ConvertToBool(att_Wind);

			string att_Style = reader.GetAttribute("style");

			PlaneStyle = (PlaneStyle)uint.Parse(att_Style);

			if (!hasPos)
				m_refNorth = new Point(Left + WidthHeight / 2, Top + WidthHeight / 2);
			else
				Location = new Point(m_refNorth.X - WidthHeight / 2, m_refNorth.Y - WidthHeight / 2);

			ReadFontXml(reader);
		}

		/// <summary>
		/// wind is written only when true, and x0/y0 are always written. If Track is (0,0), North
		/// is written in its place, so reading the file back gives two equal points and no
		/// translucent copy is drawn.
		/// </summary>
		public override void WriteXml(XmlWriter writer)
		{
			writer.WriteStartElement("planesym");

			WriteBaseAttr(writer);
			WriteColorAttr(writer);

			if (m_bWind)
				writer.WriteAttributeString("wind", GalveDex.Core.Tools.ConvertToInt(m_bWind).ToString());
			writer.WriteAttributeString("x0", m_refNorth.X.ToString());
			writer.WriteAttributeString("y0", m_refNorth.Y.ToString());
			if (m_refTrack != Point.Empty)
			{
				writer.WriteAttributeString("x1", m_refTrack.X.ToString());
				writer.WriteAttributeString("y1", m_refTrack.Y.ToString());
			}
			else
			{
				writer.WriteAttributeString("x1", m_refNorth.X.ToString());
				writer.WriteAttributeString("y1", m_refNorth.Y.ToString());
			}
			writer.WriteAttributeString("style", ((uint)PlaneStyle).ToString());

			WriteFontXml(writer);

			writer.WriteEndElement();
		}
		#endregion
		public override string ToString()
		{
			return "Plane";
		}
	}
	/// <summary>
	/// Arrow outline symbol with font and style settings hidden from the grid; its XML holds only
	/// base and color attributes.
	/// </summary>
	[Serializable]
	public class OrientationSym : PolySym
	{
		static private short[] org_orientation = new short[] {
			0,70,
			30,-70,
			0,-20,
			-30,-70,
			0,70
		};

		public OrientationSym(PageBase parentPage)
			: base(parentPage, true, 34, 34)
		{
			Device.OrientationSymDefaults(this);
			visibleProperties.Remove("FontFlags");
			visibleProperties.Remove("TextColor");
			visibleProperties.Remove("UseParentStyle");
			visibleProperties.Remove("CurrentStyle");


			MinimumSize = new Size(19, 19);
			SetPoints(org_orientation);
		}

		protected internal override GalveDex.Symbols.Base.Style GetParentStyle()
		{
			return null;
		}

		public override void ReadXml(XmlReader reader)
		{
			reader.MoveToContent();

			ReadBaseAttr(reader);
			ReadColorAttr(reader);
		}

		public override void WriteXml(XmlWriter writer)
		{
			writer.WriteStartElement("orientationsym");

			WriteBaseAttr(writer);
			WriteColorAttr(writer);

			writer.WriteEndElement();
		}

		public override string ToString()
		{
			return Lang.GetString("SR__Orientation");
		}
	}
}
