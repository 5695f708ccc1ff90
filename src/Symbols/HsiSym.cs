/*
 * Reuses the RoseSym drawing as a detached full rose with its markers shown, listed as "HSI" and
 * saved as an "hsisym" element; its empty AlignSymbol keeps it from snapping to a plane.
 */
using System;
using GalveDex.XML;
using GalveDex.XML.Structure.Base;
using System.Xml;

namespace GalveDex.Symbols
{
    [Serializable]
    class HsiSym : RoseSym
    {
        public HsiSym(PageBase parentPage)
            : base(parentPage)
        {
            // These flags are set here, after base(parentPage) returns, because Init in the base
            // constructor resets them to attached and compass-only.
            m_bDetachedMode = true;
            m_bOnlyCompass = false;
        }

        public override void AlignSymbol()
        {
        }

        public override string ToString()
        {
            return "HSI";
        }

        public override void WriteXml(XmlWriter writer)
        {
            writer.WriteStartElement("hsisym");

            WriteBaseAttr(writer);
            WriteColorAttr(writer);
            WriteFontXml(writer);

            writer.WriteEndElement();
        }
    }
}
