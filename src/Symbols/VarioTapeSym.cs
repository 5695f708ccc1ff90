/*
 * Configures the shared tape symbol with a 10.9-wide scale centred on a reference value of 0, one
 * decimal place, a flat counter, left alignment, both bugs switched off and a trend overlay. Its
 * settings are stored in a variotapesym element. The counter font always follows the canvas font
 * size, both after loading and before each paint.
 */
using System;
using System.Drawing;
using System.Xml;
using System.Collections.Generic;
using GalveDex.Core.TagReaderExtension;
using GalveDex.Symbols.Base;
using GalveDex.XML.Structure.Base;
using GalveDex.Core;
using GalveDex.Core.Enums;

namespace GalveDex.Symbols
{
    [Serializable]
    class VarioTapeSym : TapeBaseSym
    {
        public VarioTapeSym(PageBase parentPage)
            : base(parentPage)
        {            
            MinimumSize = new Size(50, 100);

            m_dPointerValue = 0.1;
            m_dRefValue = 0.0;
            // With m_dRefValue at 0, OnPaint turns this into a scale minimum of 0 − 10.9 / 2 =
            // −5.45.
            m_dRange = 10.9;
            m_dTickMajor = 1.0;
            m_dTickMinor = 0.5;
            m_eValueType = eValueType.evt1Decimal;
            m_bCounterFlat = true;

            m_bLeftAligned = true;

            m_counterFont.FontSize = m_canvas.fontSize;

            m_dBugValue = INVALID_NEEDLE_VALUE;
            m_dBug2Value = INVALID_NEEDLE_VALUE;

            m_bTrendOverlay = true;
            m_dTrendVector = 0;

            // The counter size is rewritten from the main font in ReadXml and OnPaint, and it is
            // removed from the visible properties.
            visibleProperties.Remove("CounterSize");
        }

        #region XmlConfigurable Members


        public override void ReadXml(XmlReader reader)
        {
            if (reader.IsEmptyElement)
                return;

            reader.MoveToContent();

            ReadBaseAttr(reader);
            ReadColorAttr(reader);
                        
            // Defaults to false rather than to the current value. This pairs with WriteXml, which
            // writes leftaligned only when it is true, so a missing attribute means not
            // left-aligned even though the constructor sets true.
            m_bLeftAligned = reader.ReadBoolAttrDef("leftaligned", false);
            m_bRoundCorners = reader.ReadBoolAttrDef("rounded", m_bRoundCorners);

            m_counterFont.FontFlags = reader.ReadEnumAttrDef<FontFlags>("cfflags", m_canvas.GetTextFlags());
            m_counterFont.Color = reader.ReadColorAttrDef("cfcolor", m_canvas.GetTextColor());
            ReadFontXml(reader);
            // The cfsize attribute written by WriteXml is not read back; the counter size is taken
            // from the main font once ReadFontXml has loaded it.
            m_counterFont.FontSize = m_canvas.fontSize;
        }

        public override void WriteXml(XmlWriter writer)
        {
            writer.WriteStartElement("variotapesym");
            WriteBaseAttr(writer);
            WriteColorAttr(writer);
                                    
            if (m_bLeftAligned != false)
                writer.WriteAttributeString("leftaligned", Tools.ConvertToInt(m_bLeftAligned).ToString());
                        
            writer.WriteAttributeString("rounded", Tools.ConvertToInt(m_bRoundCorners).ToString());
            
            writer.WriteAttributeString("cfsize", m_counterFont.FontSize.ToString());            
            writer.WriteAttributeString("cfflags", ((int)m_counterFont.FontFlags).ToString());
            writer.WriteAttributeString("cfcolor", Tools.ConvertToHex(m_counterFont.Color));

            WriteFontXml(writer);

            writer.WriteEndElement();
        }

        #endregion

        protected override void OnPaint(Graphics g)
        {
            // Recomputed on every paint so the first arc stays centred on m_dRefValue. The counter
            // size is synced before the base class draws.
            m_arc[0].m_dMin = m_dRefValue - (m_dRange / 2);
            m_counterFont.FontSize = m_canvas.fontSize;
            base.OnPaint(g);
        }

        public override string ToString()
        {
            return "Vario Tape";
        }
    }
}
