using System;
using System.ComponentModel;
using System.Drawing;
using System.Xml;

using GalveDex.Core;
using GalveDex.Core.Converters;
using GalveDex.Core.Enums;
using GalveDex.GUI.Drawing;
using GalveDex.Symbols.Base;
using GalveDex.XML.Structure.Base;

namespace GalveDex.Symbols
{
	/// <summary>
	/// Data field: a box with the name of the shown value at the top, in the page's title style,
	/// and a placeholder for the value at the bottom, in the page's data style.
	/// </summary>
	[Serializable]
	public class DataSym : NavSym
	{
		/// <summary>
		/// Shown in place of the value, which is only known on the device.
		/// </summary>
		private const string PLACEHOLDER = "---";

		private DataSymType m_type = DataSymType.SYM_NB_VARIO;

		/// <summary>
		/// The value the field shows.
		/// </summary>
		[Browsable(true), Category("Data"), DisplayName("Type")]
		public DataSymType SymbolType
		{
			get { return m_type; }
			set { SetProperty("SymbolType", ref m_type, value); }
		}

		public DataSym(PageBase parentPage) : base(parentPage, true, 0, 0, 80, 40)
		{
			Device.DataSymDefaults(this);
			visibleProperties.AddRange(new string[] { "FontSize", "TextAlignment", "SymbolType" });
			multipleAllowed = true;
			MinimumSize = new Size(10, 10);
		}

		protected internal override Style GetParentStyle()
		{
			return ParentPage.DataStyle;
		}

		protected override void OnPaint(Graphics g)
		{
			m_canvas.SetSurface(g);
			m_canvas.Rectangle(Bounds);

			Style titleStyle = ParentPage != null ? ParentPage.TitleStyle : null;
			if (titleStyle != null)
			{
				CCanvas title = new CCanvas(this);
				title.SetStyle(titleStyle, false);
				title.SetSurface(g);
				title.ExtTextOut(true, Bounds, EnumDescConverter.GetEnumDescription(m_type));
			}

			m_canvas.ExtTextOut(true, Bounds, PLACEHOLDER);
		}

		public override void ReadXml(XmlReader reader)
		{
			reader.MoveToContent();

			ReadBaseAttr(reader);
			ReadColorAttr(reader);
			m_type = Tools.ReadEnumAttrDef<DataSymType>(reader, "type", m_type);

			ReadFontXml(reader);
		}

		public override void WriteXml(XmlWriter writer)
		{
			writer.WriteStartElement("datasym");

			WriteBaseAttr(writer);
			WriteColorAttr(writer);
			writer.WriteAttributeString("type", ((uint)m_type).ToString());

			WriteFontXml(writer);

			writer.WriteEndElement();
		}

		public override string ToString()
		{
			return "Data";
		}
	}
}
