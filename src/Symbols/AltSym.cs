/*
 * Altitude tape symbol built on TapeBaseSym that adds an optional info box at the top and bottom
 * of the tape, each showing one AltTapeBlock kind with a fixed sample value. The TopValue and
 * BotValue setters keep the property-grid list in step, so a unit choice appears only while a box
 * shows MSL. PaintBlock is the per-box hook given a top/bottom flag and a strip height; it picks
 * the label and value, fills a gradient box and draws the text. ReadXml and WriteXml store the box
 * kinds and units with the base, color, counter-font and font attributes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.Xml;

using GalveDex.Core;
using GalveDex.Core.Enums;
using GalveDex.XML;
using GalveDex.XML.Structure;
using GalveDex.XML.Structure.Base;
using GalveDex.Symbols.Base;
using GalveDex.GUI.Drawing;

namespace GalveDex.Symbols
{
	[Serializable]
	class AltSym : TapeBaseSym
	{
		#region Prooperty-Stuffs
		/// <summary>
		/// Kind shown in each box; None means that box is not painted.
		/// </summary>
		private AltTapeBlock m_topBox;
		private AltTapeBlock m_botBox;
		private DataUnitsAltitude	m_topUnit;
		private DataUnitsAltitude	m_botUnit;

		[CategoryAttribute("Boxes"), DisplayName("Top Value")]
		public AltTapeBlock TopValue
		{
			get
			{
				return this.m_topBox;
			}
			set
			{
				// Only a real change touches visibleProperties. Leaving MSL hides TopUnit, and
				// entering MSL adds it once, guarded against duplicates. BotValue applies the same
				// rule to BotUnit.
				if (this.m_topBox != value)
				{
					if (this.m_topBox == AltTapeBlock.MSL)
						visibleProperties.Remove("TopUnit");
					
					if (value == AltTapeBlock.MSL && !visibleProperties.Contains("TopUnit"))
						visibleProperties.Add("TopUnit");

					this.m_topBox = value;
					this.Invalidate();
				}
			}
		}

		[CategoryAttribute("Boxes"), DisplayName("Bottom Value")]
		public AltTapeBlock BotValue
		{
			get
			{
				return this.m_botBox;
			}
			set
			{
				if (this.m_botBox != value)
				{
					if (this.m_botBox == AltTapeBlock.MSL)
						visibleProperties.Remove("BotUnit");
					
					if (value == AltTapeBlock.MSL && !visibleProperties.Contains("BotUnit"))
						visibleProperties.Add("BotUnit");

					this.m_botBox = value;
					this.Invalidate();
				}
			}
		}

		[CategoryAttribute("Boxes"), DisplayName("Top Value Unit")]
		public DataUnitsAltitude TopUnit
		{
			get
			{
				return this.m_topUnit;
			}
			set
			{
				m_topUnit = value;
				Invalidate();
			}
		}

		[CategoryAttribute("Boxes"), DisplayName("Bottom Value Unit")]
		public DataUnitsAltitude BotUnit
		{
			get
			{
				return this.m_botUnit;
			}
			set
			{
				m_botUnit = value;
				Invalidate();
			}
		}
		#endregion

		/// <summary>
		/// Returns a fixed sample value for each box kind. None and any other value give
		/// Globals.NODATA.
		/// </summary>
		Double GetBoxValue(AltTapeBlock val)
		{
			switch (val)
			{
				case AltTapeBlock.QNH:
					return 1013;
				case AltTapeBlock.AGL:
					return 178;
				case AltTapeBlock.MSL:
					return 1437;
				case AltTapeBlock.FL:
					return 46;
				case AltTapeBlock.None:
				default:
					return Globals.NODATA;	
			}
		}

		/// <summary>
		/// Returns false without drawing for None, so the caller can tell whether a box was
		/// painted.
		/// </summary>
		protected override bool PaintBlock(bool top, int height)
		{
			AltTapeBlock box;
			Double value;

			if (top)
			{
				box = this.m_topBox;
				value = GetBoxValue(box);
			}
			else
			{
				box = this.m_botBox;
				value = GetBoxValue(box);
			}

			Color oldColor = this.m_canvas.GetTextColor();

			string str1 = "";
			string str2 = "";

			// str1 is a small left label and str2 the right-hand value. QNH has no label, so it is
			// drawn centered. AGL is always formatted in meters, MSL in the unit chosen for its
			// box, and FL as fixed text.
			switch (box)
			{
				case AltTapeBlock.QNH:
					str2 = "1013☟";
					break;
				
				case AltTapeBlock.AGL:
					str1 = "AGL";
					str2 = Units.AltToStr(value, eUnitStyle.eusShort, UnitsDistance.M);
					break;

				case AltTapeBlock.MSL:
					str1 = "MSL";
					str2 = Units.AltToStr(value, eUnitStyle.eusShort, top ? ((UnitsDistance)m_topUnit) : ((UnitsDistance)m_botUnit));
					break;
				
				case AltTapeBlock.FL:
					str1 = "FL";
					str2 = "046";
					break;

				
				case AltTapeBlock.None:
				default:
					return false;
			}

			// With rounded corners only the outer side of the strip is rounded. A top box gets 8
			// on its top corners and 0 below, and a bottom box the reverse.
			int flagTop = (m_bRoundCorners ? 8 : 0);
			int flagBot = (m_bRoundCorners ? 8 : 0);
			CRect rect = new CRect(this.Bounds);
			
			// Example: Bounds from y=0 to y=200 with height 30 give a top strip 0..30 and a bottom
			// strip 170..200.
			if (top)
			{
				flagBot = 0;
				rect.Bottom = rect.Top + height;
			}
			else
			{
				flagTop = 0;
				rect.Top = rect.Bottom - height;
			}

			m_canvas.RoundRectVGrad(rect.ToRectangle(), 
										(sbyte)flagTop, (sbyte)flagTop, 
										(sbyte)flagBot, (sbyte)flagBot, 
										Color.FromArgb(143, Globals.COLOR_BLACK), 
										Color.FromArgb(207, Globals.COLOR_BLACK),
										null);

            int yC = (rect.Top + rect.Bottom) >> 1;

			if (str1.Length == 0)
			{
				m_canvas.SetTextAlign(TextAlign.TA_CENTER | TextAlign.TA_BASELINE);
				int xC = (rect.Left + rect.Right) >> 1;
				m_canvas.ExtTextOut(xC, yC, true, rect.ToRectangle(), str2);
			}
			else
			{
				m_canvas.SetTextAlign(TextAlign.TA_BASELINE);
				
				// The label is drawn in a font three quarters of the text size, so 16 becomes 12.
				// The old font is restored before the value is drawn 3 pixels in from the right
				// edge.
				Font oldFont = m_canvas.GetFont();
				m_canvas.SetFont(CCanvas.GetFont((int)(m_canvas.GetTextSize() * 0.75f)));
				m_canvas.ExtTextOut(rect.Left + 3, yC, true, rect.ToRectangle(), str1);
				m_canvas.SetFont(oldFont);
				
				m_canvas.SetTextAlign(TextAlign.TA_RIGHT | TextAlign.TA_BASELINE);
				m_canvas.ExtTextOut(rect.Right - 3, yC, true, rect.ToRectangle(), str2);
			}
			
			m_canvas.SetTextColor(oldColor);
			return true;
		}

		/// <summary>
		/// Fields are assigned directly, and neither box starts as MSL, so no unit entry is exposed
		/// at first.
		/// </summary>
		public AltSym(PageBase parentPage) : base(parentPage)
		{
			visibleProperties.AddRange(new string[] { "TopValue", "BotValue" });
			
			m_dRange = 500;
			m_dTickMajor = 100;
			m_dTickMinor = 50;
			m_dPointerValue = 1694;
			m_eValueType = eValueType.evtIntegral10;

			m_bTrendOverlay = true;

			Location = new Point(Device.ScreenSize.Width - this.Size.Width, 0);

			m_topBox = AltTapeBlock.None;
			m_botBox= AltTapeBlock.QNH;

			m_topUnit = DataUnitsAltitude.Auto;
			m_botUnit = DataUnitsAltitude.Auto;
		}

		protected override void OnPaint(Graphics g)
		{
			m_dBugValue = 1800;
			m_dBug2Value = 60;

			base.OnPaint(g);
		}

		#region Serialization/DeSerialization
		public override void ReadXml(XmlReader reader)
		{
			if (reader.IsEmptyElement)
				return;

			reader.MoveToContent();

			ReadBaseAttr(reader);
			ReadColorAttr(reader);

			this.m_bLeftAligned = Tools.ReadBoolAttrDef(reader, "leftaligned", false);
			this.m_bRoundCorners = Tools.ReadBoolAttrDef(reader, "rounded", this.m_bRoundCorners);
            // The counter-font size defaults to 1.74 times the canvas text size, so 16 gives 27.
            m_counterFont.FontSize = Tools.ReadIntAttrDef(reader, "cfsize", (int)(m_canvas.GetTextSize() * 1.74f));
			m_counterFont.FontFlags = Tools.ReadEnumAttrDef<FontFlags>(reader, "cfflags", m_canvas.GetTextFlags());
			m_counterFont.Color = Tools.ReadColorAttrDef(reader, "cfcolor", m_canvas.GetTextColor());
			// Box kinds go through the property setters, so unit visibility follows the loaded
			// kinds. Each missing attribute keeps the current value.
			TopValue = Tools.ReadEnumAttrDef<AltTapeBlock>(reader, "topbox", m_topBox);
			BotValue = Tools.ReadEnumAttrDef<AltTapeBlock>(reader, "botbox", m_botBox);
			m_topUnit = Tools.ReadEnumAttrDef<DataUnitsAltitude>(reader, "topunit", m_topUnit);
			m_botUnit = Tools.ReadEnumAttrDef<DataUnitsAltitude>(reader, "botunit", m_botUnit);

			ReadFontXml(reader);
		}

		public override void WriteXml(XmlWriter writer)
		{
			writer.WriteStartElement("altsym");
			
			WriteBaseAttr(writer);
			WriteColorAttr(writer);

			if (m_bLeftAligned)
				writer.WriteAttributeString("leftaligned", Tools.ConvertToInt(m_bLeftAligned).ToString());
			
			writer.WriteAttributeString("rounded", Tools.ConvertToInt(m_bRoundCorners).ToString());
			writer.WriteAttributeString("cfsize", this.m_counterFont.FontSize.ToString());
			writer.WriteAttributeString("cfflags", ((int)this.m_counterFont.FontFlags).ToString());
			writer.WriteAttributeString("cfcolor", Tools.ConvertToHex(this.m_counterFont.Color));
			
			{
				// maxUnit ends one above the largest UnitsDistance value, so a unit is written
				// only if its number is a valid UnitsDistance. The UInt32 cast makes any negative
				// value large, so it is skipped too.
				Int32 maxUnit = 0;
				
				foreach (UnitsDistance unit in Enum.GetValues(typeof(UnitsDistance)))
					if (maxUnit < (Int32)unit)
						maxUnit = (Int32)unit;
				
				maxUnit++;

				writer.WriteAttributeString("topbox", ((Int32)m_topBox).ToString());
				writer.WriteAttributeString("botbox", ((Int32)m_botBox).ToString());
				
				if ((UInt32)m_topUnit < maxUnit)
					writer.WriteAttributeString("topunit", ((Int32)m_topUnit).ToString());
				
				if ((UInt32)m_botUnit < maxUnit)
					writer.WriteAttributeString("botunit", ((Int32)m_botUnit).ToString());
			}

			WriteFontXml(writer);

			writer.WriteEndElement();
		}
		#endregion

		public override string ToString()
		{
			return "Altitude";
		}
	}
}
