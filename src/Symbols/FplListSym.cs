/*
 * Paints a flight plan table with hard-coded content. It has a header with Name, Crs., Dis and ETA
 * columns, four rows for start, two waypoints and end, and a bottom bar with three fixed readouts.
 * No live data is read, and only base attributes go to XML. The canvas clip is narrowed to the
 * control while painting and restored afterwards.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Xml;
using GalveDex.GUI.Drawing;
using GalveDex.Symbols.Base;
using GalveDex.XML.Structure.Base;
using GalveDex.XML.Structure.Code;
using GalveDex.XML.Structure.Code.XSD;

namespace GalveDex.Symbols {
	[Serializable]
	class FplListSym : NavSym {
		#region construct & destruct
		public FplListSym(PageBase parentPage)
			: base(parentPage, false, 0, 0, 150, 150) {
				visibleProperties.Clear();
				visibleProperties.AddRange(new String[] { "Location", "Size" });
				MinimumSize = new Size(160, 150);
		}		
		#endregion

		#region virtual member
		protected internal override Style GetParentStyle() {
			return null;
		}

		public override void ReadXml(XmlReader reader) {
			reader.MoveToContent();
			ReadBaseAttr(reader);
		}

		public override void WriteXml(XmlWriter writer) {
			writer.WriteStartElement("fpllistsym");
			WriteBaseAttr(writer);
			writer.WriteEndElement();
		}
		
		public override String ToString() {
			return "Flight Plan List";
		}
		#endregion

		protected override void OnPaint(Graphics g) {
			// setup
			m_canvas.SetSurface(g);
			Rectangle oldClip = m_canvas.GetSDLClipRectangle();
			m_canvas.SetSDLClipRectangle(Bounds);
			
			// draw background
			m_canvas.FillSolidRect(Bounds, Color.Black);
			
			// column headers [name, dir, dis, eta]
			Core.CRect topBar = new Core.CRect(Bounds.Left, Bounds.Top, Bounds.Right, Bounds.Top + 19);
			m_canvas.VerticalGradient(topBar, Color.White, Color.LightGray);

			// The name column takes all but the right 120 px of the 19 px header; course, distance
			// and ETA take 40 px each from the right end.
			Core.CRect boNm = new Core.CRect(topBar.ToRectangle()); boNm.Right -= 120;
			Core.CRect boHd = new Core.CRect(topBar.ToRectangle()); boHd.Left = boNm.Right; boHd.Right -= 80;
			Core.CRect boDi = new Core.CRect(topBar.ToRectangle()); boDi.Left= boHd.Right; boDi.Right -= 40;
			Core.CRect boET = new Core.CRect(topBar.ToRectangle()); boET.Left = boDi.Right;
			
			m_canvas.SetFont(Core.Globals.GetFont(Device.GUI_TEXT_BTNSIZE));
			m_canvas.SetTextAlign(Core.Enums.TextAlign.TA_CENTER | Core.Enums.TextAlign.TA_BASELINE);
			m_canvas.SetTextColor(Color.Black);
			m_canvas.SetTextFlags(Core.Enums.FontFlags.FF_BOLD | Core.Enums.FontFlags.FF_SMOOTH);
			
			m_canvas.ExtTextOut(true, boNm.ToRectangle(), "Name");
			m_canvas.ExtTextOut(true, boHd.ToRectangle(), "Crs.");
			m_canvas.ExtTextOut(true, boDi.ToRectangle(), "Dis");
			m_canvas.ExtTextOut(true, boET.ToRectangle(), "ETA");
			
			// waypoints
			m_canvas.SetTextFlags(Core.Enums.FontFlags.FF_SMOOTH);
			m_canvas.SetTextAlign(Core.Enums.TextAlign.TA_BASELINE);
			m_canvas.SetTextColor(Color.White);
			
			string[] lawp = new string[] { "Start", "Waypoint", "Waypoint", "End" };
			for (int i = 0; i < lawp.Length; i++) {
				// compute rectangles for 4 columns
				int height = Math.Min(36, Bounds.Bottom - boNm.Bottom);

				// Rows are up to 36 px tall and stack down from the header, shrinking near the
				// control's bottom. At the 150 px minimum height the fourth row gets 150-19-108 =
				// 23 px, and the bottom bar later paints over the last 30 px.
				boNm.Top = boNm.Bottom; boNm.Bottom += height;
				boHd.Top = boHd.Bottom; boHd.Bottom += height;
				boDi.Top = boDi.Bottom; boDi.Bottom += height;
				boET.Top = boET.Bottom; boET.Bottom += height;

				string lable;
				// The first and last rows get marker glyphs; the other rows get a number such as
				// "1.".
				if (i == 0)
					lable = "\uE041";
				else if (i == lawp.Length - 1)
					lable = "\uE042";
				else
					lable = (i.ToString() + ".");

				m_canvas.SetFont(Core.Globals.GetFont(Device.GUI_TEXT_SIZE));
				m_canvas.ExtTextOut(true, boNm.ToRectangle(), lable + " " + lawp[i]);
				m_canvas.SetFont(Core.Globals.GetFont(Device.GUI_TEXT_MIDSIZE));
				// Course is derived from the row index as i*156 mod 360, giving 156, 312 and 108
				// for rows 1 to 3; row 0 shows dashes.
				m_canvas.ExtTextOut(true, boHd.ToRectangle(), ((i == 0) ? "---" : ((i * 156 % 360).ToString())) + "°");
				m_canvas.ExtTextOut(true, boDi.ToRectangle(), "-----");
				m_canvas.ExtTextOut(true, boET.ToRectangle(), "-----");
			}
			
			// bottom bar [time, dis, att]
			m_canvas.SetFont(Core.Globals.GetFont(Device.GUI_TEXT_MAXSIZE));

			// A 30 px bar across the bottom; its readouts are placed from the right edge in boxes
			// 100, 120 and 90 px wide.
			Core.CRect bottomBar = new Core.CRect(Bounds.Left, Bounds.Bottom - 30, this.Bounds.Right, Bounds.Bottom);
			m_canvas.FillSolidRect(bottomBar.ToRectangle(), Core.Globals.COLOR_BLACK);
			m_canvas.SetPenColor(Core.Globals.COLOR_DARKGRAY);

			// i need to draw a line above it by hand
			m_canvas.MoveTo(bottomBar.Left, bottomBar.Top);
			m_canvas.LineTo(bottomBar.Right - 1, bottomBar.Top);

			m_canvas.ExtTextOut(
				true, new Rectangle(bottomBar.Right - 100, bottomBar.Top, 100, bottomBar.Height), "\uE044 01:20");

			m_canvas.ExtTextOut(
				true, new Rectangle(bottomBar.Right - 100 - 120, bottomBar.Top, 120, bottomBar.Height), "\uE043 186☎");

			m_canvas.ExtTextOut(
				true, new Rectangle(bottomBar.Right - 100 - 120 - 90, bottomBar.Top, 90, bottomBar.Height), "\uE045 14\uE00E");
			
			m_canvas.SetSDLClipRectangle(oldClip);
		}	
	}
}
