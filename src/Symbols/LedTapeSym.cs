/*
 * Draws a 26-segment bar that lights from both ends toward the centre according to either airspeed
 * or g-force, and stores the range settings as XML. The Mode setter calls UpdateProperties, which
 * shows in the property grid only the min/max pair for that mode. The constructor and ReadXml both
 * go through that path. OnPaint picks the value and range for the mode, turns them into a
 * lit-segment count, and draws shaded segments plus a caption.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Xml;
using System.Drawing.Design;
using System.Drawing.Drawing2D;

using GalveDex.Core;
using GalveDex.Core.Enums;
using GalveDex.GUI.Editors;
using GalveDex.GUI.Drawing;
using GalveDex.Symbols.Base;
using GalveDex.XML.Structure.Base;

namespace GalveDex.Symbols
{
	/// <summary>
	/// Structure of an LED tape symbol.
	/// </summary>
	[Serializable]
	class LedTapeSym : NavSym
	{
		public enum eLedTapeMode
		{
			Airspeed,
			GForce
		}

		private eLedTapeMode
			m_mode;

		/// <summary>
		/// The speed limits are in m/s, as the constructor's km/h conversion shows. Speed and
		/// Gforce are preview values and are not written to XML.
		/// </summary>
		float
			m_minSpd,
			m_maxSpd,
			m_minG,
			m_maxG,
			m_speed,
			m_gforce;

		#region Public methods and properties

		[DisplayName("Mode")]
		[Category("Data")]
		public eLedTapeMode Mode
		{
			get { return m_mode; }
			set { SetProperty("Mode", ref m_mode, value); UpdateProperties(); }
		}

		[DisplayName("Min. Speed")]
		[Category("Data")]
		public float MinSpd
		{
			get { return m_minSpd; }
			set { SetProperty("MinSpd", ref m_minSpd, value); }
		}

		[DisplayName("Max. Speed")]
		[Category("Data")]
		public float MaxSpd
		{
			get { return m_maxSpd; }
			set { SetProperty("MaxSpd", ref m_maxSpd, value); }
		}

		[DisplayName("Min. G-Force")]
		[Category("Data")]
		public float MinG
		{
			get { return m_minG; }
			set { SetProperty("MinG", ref m_minG, value); }
		}

		[DisplayName("Max. G-Force")]
		[Category("Data")]
		public float MaxG
		{
			get { return m_maxG; }
			set { SetProperty("MaxG", ref m_maxG, value); }
		}

		public float Speed
		{
			get { return m_speed;  }
			set { SetProperty("Speed", ref m_speed, value); }
		}

		public float Gforce
		{
			get { return m_gforce; }
			set { SetProperty("Gforce", ref m_gforce, value); }
		}

		private void SetPropertyVisibility(string name, bool visible)
		{
			// The method acts only when the requested state differs from the current one, so a
			// name is never added twice.
			if (visible != visibleProperties.Contains(name)) {
				if (visible)
					visibleProperties.Add(name);
				else
					visibleProperties.Remove(name);
			}
		}

		private void UpdateProperties()
		{
			// Airspeed shows MinSpd/MaxSpd and GForce shows MinG/MaxG. With two enum values,
			// exactly one pair is visible.
			SetPropertyVisibility("MinSpd", Mode != eLedTapeMode.GForce);
			SetPropertyVisibility("MaxSpd", Mode != eLedTapeMode.GForce);
			SetPropertyVisibility("MaxG", Mode != eLedTapeMode.Airspeed);
			SetPropertyVisibility("MinG", Mode != eLedTapeMode.Airspeed);
		}

		public LedTapeSym(PageBase parentPage) : base(parentPage, false, 0, 0, 262, 22)
		{
			visibleProperties.Clear();
			visibleProperties.AddRange(new string[] { "Location", "Size", "Mode" });

			m_mode = eLedTapeMode.Airspeed;

			// 200 and 300 km/h divided by 3.6 give the default range in m/s.
			m_minSpd = 200.0f / 3.6f;		// approx. 55.55556 m/s
			m_maxSpd = 300.0f / 3.6f;		// approx. 83.33333 m/s
			m_minG = 5.0f;		// expected minimum gforce
			m_maxG = 10.0f;		// expected maximum gforce

			// Both preview values lie above their maxima, so every segment starts lit.
			m_speed = 100.0f;
			m_gforce = 100.0f;

			m_canvas.SetPenColor(Core.Globals.COLOR_WHITE);
			m_canvas.SetBrushColor(Core.Globals.COLOR_BLACK);

			UpdateProperties();

			MinimumSize = new Size(100, 10);
		}

		#endregion

		#region Protected and Internal methods

	    public override void ReadXml(XmlReader reader)
		{
			reader.MoveToContent();
			ReadBaseAttr( reader );
	        ReadColorAttr( reader );

	        // Mode is set through the property so the visible property list follows the loaded
	        // mode.
	        Mode = Core.Tools.ReadEnumAttrDef( reader, "mode", m_mode );
	        m_minSpd = Core.Tools.ReadFloatAttrDef( reader, "smin", m_minSpd );
	        m_maxSpd = Core.Tools.ReadFloatAttrDef( reader, "smax", m_maxSpd );
	        m_minG = Core.Tools.ReadFloatAttrDef( reader, "gmin", m_minG );
	        m_maxG = Core.Tools.ReadFloatAttrDef( reader, "gmax", m_maxG );

	        ReadFontXml( reader );
	    }

	    public override void WriteXml(XmlWriter writer)
	    {
	        writer.WriteStartElement( "ledtapesym" );
	        WriteBaseAttr( writer );
	        WriteColorAttr( writer );

	        // The mode is written as its integer value.
	        writer.WriteAttributeString( "mode", ((int)m_mode).ToString());
	        writer.WriteAttributeString( "smin", m_minSpd.ToString() );
	        writer.WriteAttributeString( "smax", m_maxSpd.ToString() );
	        writer.WriteAttributeString( "gmin", m_minG.ToString() );
	        writer.WriteAttributeString( "gmax", m_maxG.ToString() );

	        WriteFontXml( writer );

	        writer.WriteEndElement();
	    }

	    protected internal override Base.Style GetParentStyle()
	    {
	        return null;
	    }

	    protected override void OnPaint(System.Drawing.Graphics g)
	    {
			Color oldBrushColor = m_canvas.GetBrushColor();
			Color oldPenColor = m_canvas.GetPenColor();
			Color oldTextColor = m_canvas.GetTextColor();
			Font oldFont = m_canvas.GetFont();

	        m_canvas.SetSurface(g);
	        Color yellow = Color.FromArgb(238, 221, 0);
	        Color red = Color.FromArgb(255, 34, 0);
	        Color green = Color.FromArgb(0, 153, 0);

	        float speed, speedMin, speedMax;
			string text;
	        switch (m_mode) {
				case eLedTapeMode.Airspeed:
					speed = m_speed;
					speedMin = m_minSpd;
					speedMax = m_maxSpd;
					text = "AIRSPEED";
					break;
				default:
				case eLedTapeMode.GForce:
					speed = m_gforce;
					speedMin = m_minG;
					speedMax = m_maxG;
					text = "G-FORCE";
					break;
	        }

			CRect boundsRect = new CRect(Bounds);
			m_canvas.FillSolidRect(boundsRect.ToRectangle(), Core.Globals.COLOR_BLACK);
			m_canvas.SetPenColor(Core.Globals.COLOR_TRANSPARENT);		// Do not draw border

	        // The value is mapped onto 0..12 steps and floored. Example: 250 km/h is 69.44 m/s,
	        // and with the default range (13.89 / 27.78) * 12 = 6, so segments at most 6 from
	        // their nearer end stay bright. A value below the minimum gives a negative count and
	        // leaves every segment dim.
	        int  min = (int)Math.Floor((speed - speedMin) / (speedMax - speedMin) * 12 );
	        int height = boundsRect.Height;
	        // Each of the 26 cells gets an equal share of the width, and a ninth of a cell becomes
	        // the gap. For the default width 262: cell 10, gap 1, segment 9, step 10, bar 259, so
	        // the bar starts 1 pixel in.
	        int width = boundsRect.Width / 26;
	        int inset = width / 9;

	        width -= inset;
	        height -= inset + inset;
	        int delta = width + inset;
	        int left = (boundsRect.Left + boundsRect.Right - (delta * 26 - inset)) / 2;
	        int top = (boundsRect.Top + boundsRect.Bottom - height) / 2;

	        // The colors are symmetric: 8 green, 4 yellow, 2 red, 4 yellow, 8 green, which makes
	        // 26 entries.
	        Color[] sectors = {
				green,green,green,green,green,green,green,green,
				yellow,yellow,yellow,yellow,
				red,red,
				yellow,yellow,yellow,yellow,
				green,green,green,green,green,green,green,green				
        	};

	        for (int i = 0; i < 26; i++) {
	            // v is the distance from the nearer end; i=13 maps to 12 and i=25 to 0. Both
	            // halves therefore fill inward toward the red centre together.
	            int v = (i > 12) ? (25 - i) : i;
				// Segments beyond the lit count are mixed heavily with black to look switched off.
				Color shading = v > min ? DrawingFunctions.ColorMix(sectors[i], Core.Globals.COLOR_BLACK, 75) : sectors[i];
	            m_canvas.VerticalGradient(new CRect(left, top, left + width, top + height),
	                                      DrawingFunctions.ColorMix(shading, Core.Globals.COLOR_WHITE, 5),
	                                      DrawingFunctions.ColorMix(shading, Core.Globals.COLOR_BLACK, 5));
	            left += delta;
	        }

			m_canvas.SetTextColor(Core.Globals.COLOR_WHITE);
			// The caption font scales with the bar height but never goes below 8.
			m_canvas.SetFont(CCanvas.GetFont(Math.Max(8, boundsRect.Height / 3)));
			TextAlign oldAlign = m_canvas.GetTextAlign();
			m_canvas.SetTextAlign(TextAlign.TA_BOTTOM);
			m_canvas.ExtTextOut(false, boundsRect.ToRectangle(), text );
			m_canvas.SetTextAlign( oldAlign );

			// The colors and font saved at the start are put back, including the pen made
			// transparent above.
			m_canvas.SetBrushColor( oldBrushColor );
			m_canvas.SetPenColor( oldPenColor );
			m_canvas.SetTextColor( oldTextColor );
			m_canvas.SetFont( oldFont );
		}

		#endregion

		public override string ToString()
		{
			return "Led Tape";
		}
	}
}
