/*
 * Two-column label symbol with a title on the left and a data text on the right, split at a
 * percentage of the width. The title uses the base text color and font flags, shown in the grid
 * under Title names. The data column has its own color and flags, which OnPaint sets on the canvas
 * and then restores. A gray-out flag mixes both colors halfway toward the brush color. ReadXml and
 * WriteXml store the split, aligns, texts and data style with the base, color and font attributes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Xml;

using GalveDex.Core;
using GalveDex.Core.Enums;
using GalveDex.XML;
using GalveDex.XML.Structure.Base;
using GalveDex.Symbols.Base;

namespace GalveDex.Symbols
{
	[Serializable]
	public class CheckItemSym : NavSym
	{
		#region Property-Stuffs
		public Int32 uniqueId = -1;

		/// <summary>
		/// Split is clamped to this range, in percent of the width.
		/// </summary>
		private const Int32 MIN_SPLIT_PERCENT	= 5;
		private const Int32 MAX_SPLIT_PERCENT	= 95;

		/// <summary>
		/// Bit masks over the DuoTextAlign value. Bit 1 aligns the title column and bit 0 the data
		/// column; a set bit means right-aligned and a clear bit means left-aligned.
		/// </summary>
		public const Int32 DTA_LEFT_MASK	= (1 << 1);
		public const Int32 DTA_RIGHT_MASK	= (1 << 0);
		
		private Byte			m_split;

		private DuoTextAlign	m_aligns;

		private String			m_titleText;

		private String			m_dataText;
		private FontFlags		m_dataFlags;
        private Color m_dataColor;
        
        private Boolean m_grayout;

        [CategoryAttribute("Layout"),DisplayName("Split")]
        public Int32 Split
        {
            get
            {
                return m_split;
            }
            set
            {
                // The value is clamped before the byte cast, so 120 is stored as 95 and 2 as 5,
                // and any int fits.
                SetProperty<Byte>("Split", ref m_split, (Byte)Math.Min(Math.Max(MIN_SPLIT_PERCENT, value), MAX_SPLIT_PERCENT));
            }
        }

		[CategoryAttribute("Layout") ,DisplayName("Text Aligns")]
		public DuoTextAlign Aligns
		{
			get
			{
				return m_aligns;
			}
			set
			{
                SetProperty<DuoTextAlign>("Aligns", ref m_aligns, value);
			}
		}

		[CategoryAttribute("Title"),DisplayName("Text")]
		public String TitleText
		{
			get
			{
				return m_titleText;
			}
			set
			{
                SetProperty<String>("TitleText", ref m_titleText, value);
			}
		}

        /// <summary>
        /// Forwards to the base TextColor. The constructor hides TextColor from the grid, so it
        /// appears only under this name.
        /// </summary>
        [CategoryAttribute("Title"), DisplayName("Color"), Editor(typeof(GalveDex.GUI.Editors.ColorEditor.CustomColorEditor), typeof(UITypeEditor))]
        public Color TitleColor
		{
            get
            {
                return TextColor;
            }
            set
            {
                TextColor = value;
            }


		}

        [CategoryAttribute("Title"), DisplayName("Flags")]
        public FontFlags TitleFlags
        {
            get
            {
                return FontFlags;
            }
            set
            {
                FontFlags = value;
            }
        }

		[CategoryAttribute("Data"),DisplayName("Text")]
		public String DataText
		{
			get
			{
				return m_dataText;
			}
			set
			{
                SetProperty<String>("DataText", ref m_dataText, value);
			}
		}

		[CategoryAttribute("Data"), DisplayName("Color"), Editor(typeof(GalveDex.GUI.Editors.ColorEditor.CustomColorEditor), typeof(UITypeEditor))]
		public Color DataColor
		{
            get
            {
                return this.m_dataColor;
            }
            set
            {
                SetProperty<Color>("DataColor", ref m_dataColor, value);
            }
		}

        
		[CategoryAttribute("Data"),DisplayName("Flags")]
		public FontFlags DataFlags
		{
			get
			{
				return m_dataFlags;
			}
			set
			{
                SetProperty<FontFlags>("DataFlags", ref m_dataFlags, value);
			}
		}
		#endregion
		#region Construction/Destruction
		public CheckItemSym(PageBase parentPage) : base(parentPage, true, 0, 0, 64, 34)
		{
			m_canvas.SetPenColor(Globals.COLOR_TRANSPARENT);
			m_canvas.SetFont(GalveDex.GUI.Drawing.CCanvas.GetFont(Device.GUI_TEXT_BTNSIZE));

			this.m_split = 58;
			this.m_aligns = DuoTextAlign.Left;

			m_dataFlags = m_canvas.GetTextFlags();
			m_dataColor = m_canvas.GetTextColor();

            this.m_grayout = false;

			// The base FontFlags and TextColor entries are hidden because TitleFlags and
			// TitleColor show the same values.
			visibleProperties.Remove("FontFlags");
			visibleProperties.Remove("TextColor");

            visibleProperties.AddRange(new String[] { "FontSize", "Split", "Aligns", "TitleText", "TitleColor", "TitleFlags", "DataText", "DataColor", "DataFlags"});

			multipleAllowed = true;

			MinimumSize = new Size(10, 5);
		}
		#endregion

		/// <summary>
		/// Weighted average per channel, with fac percent taken from c1 and the rest from c2. With
		/// fac 50, red values of 200 and 100 give 150. For fac from 0 to 100 every result fits in a
		/// byte.
		/// </summary>
		private Color ColorMix(Color c1, Color c2, Byte fac)
		{
			Byte r = (Byte)((fac * c1.R + (100 - fac) * c2.R) / 100);
			Byte g = (Byte)((fac * c1.G + (100 - fac) * c2.G) / 100);
			Byte b = (Byte)((fac * c1.B + (100 - fac) * c2.B) / 100);
			Byte a = (Byte)((fac * c1.A + (100 - fac) * c2.A) / 100);

			return Color.FromArgb(a, r, g, b);
		}

		#region Render
		protected override void OnPaint(Graphics g)
		{
			m_canvas.SetSurface(g);

			Color oldTxtColor = m_canvas.GetTextColor();
			FontFlags oldTxtFlags = m_canvas.GetTextFlags();

            Color dataColor = this.m_dataColor;

            if (this.m_grayout)
            {
                Color oldColor = m_canvas.GetBrushColor();
                m_canvas.SetTextColor(this.ColorMix(oldTxtColor, oldColor, 50));

                dataColor = this.ColorMix(dataColor, oldColor, 50);
            }

			// Draws the background over the whole bounds with the current brush and the
			// transparent pen set in the constructor.
			m_canvas.Rectangle(Bounds);

			// Example: width 64 and split 58 give a title rect 37 wide. The data rect starts one
			// pixel after it and ends one pixel before the right edge, so it is 25 wide.
			Rectangle r1 = new Rectangle(Bounds.Location, Bounds.Size);
			r1.Width = r1.Width * m_split / 100;
			
			Rectangle r2 = new Rectangle(Bounds.Location, Bounds.Size);
			r2.X = r1.Right + 1;
			r2.Width = Bounds.Right - r2.Left - 1;

			// For Center the title rect loses 2 pixels on the right and the data rect 2 on each
			// side, which leaves a gap between the columns.
			if (m_aligns == DuoTextAlign.Center)
			{
				r1.Width -= 2;

				r2.X += 2;
				r2.Width -= 4;
			}

			Int32 aligns = (Int32)m_aligns;

			// The title is drawn with the canvas's current text color and flags. Only the data
			// text gets its own flags and color, and both are restored afterwards.
			m_canvas.SetTextAlign( TextAlign.TA_BASELINE | (((aligns & DTA_LEFT_MASK) == 0) ? TextAlign.TA_LEFT : TextAlign.TA_RIGHT) );
			m_canvas.ExtTextOut( true, r1, m_titleText );

			m_canvas.SetTextAlign( TextAlign.TA_BASELINE | (((aligns & DTA_RIGHT_MASK) == 0) ? TextAlign.TA_LEFT : TextAlign.TA_RIGHT) );
			m_canvas.SetTextFlags(m_dataFlags);
			m_canvas.SetTextColor(dataColor);
			m_canvas.ExtTextOut( true, r2, m_dataText );
			
			m_canvas.SetTextColor(oldTxtColor);
			m_canvas.SetTextFlags(oldTxtFlags);
		}
		#endregion

		#region Serialization/DeSerialization
		public override void ReadXml(XmlReader reader)
		{
			reader.MoveToContent();

			ReadBaseAttr(reader);
			ReadColorAttr(reader);

			// Split goes through the property, so a stored value is clamped. The other fields are
			// set directly and keep their current values when an attribute is missing.
			Split		= Tools.ReadIntAttrDef(reader, "split", this.m_split);
			m_aligns	= Tools.ReadEnumAttrDef<DuoTextAlign>(reader, "aligns", this.m_aligns);

			m_titleText	= Tools.ReadStringAttrDef(reader, "titletext", m_titleText);

			m_dataText	= Tools.ReadStringAttrDef(reader, "datatext", m_dataText);
			m_dataFlags	= Tools.ReadEnumAttrDef<FontFlags>(reader, "dataflags", this.m_dataFlags);
			m_dataColor	= Tools.ReadColorAttrDef(reader, "datacolor", this.m_dataColor);
			
			ReadFontXml(reader);
		}

		public override void WriteXml(XmlWriter writer)
		{
			writer.WriteStartElement("checkitemsym");
			
			WriteBaseAttr(writer);
			WriteColorAttr(writer);

			writer.WriteAttributeString("split", m_split.ToString());
			writer.WriteAttributeString("aligns", ((Int32)m_aligns).ToString());

			writer.WriteAttributeString("titletext", m_titleText);

			writer.WriteAttributeString("datatext", m_dataText);
			writer.WriteAttributeString("dataflags", ((Int32)m_dataFlags).ToString());
            writer.WriteAttributeString("datacolor", Tools.ConvertToHex(m_dataColor));
			
			WriteFontXml(writer);

			writer.WriteEndElement();
		}
		#endregion

		#region Override

		protected internal override Style GetParentStyle()
		{
			return null;
		}

		
		public override String ToString()
		{
			return "Checklist Item";
		}

		#endregion
	}
}
