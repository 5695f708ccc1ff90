/*
 * Fills its bounds with solid black, 320×240 by default. Only Location and Size are exposed, and
 * only the base attributes are stored, in a videosym element.
 */
using System;
using System.Drawing;
using System.Xml;
using GalveDex.Symbols.Base;
using GalveDex.XML.Structure.Base;
using GalveDex.Core;
using GalveDex.Core.TagReaderExtension;

namespace GalveDex.Symbols
{
    [Serializable]
    class VideoSym : NavSym
    {
        public VideoSym(PageBase page)

            : base(page, false, 0, 0, 320, 240)
        {            
            visibleProperties.Clear();
            visibleProperties.Add("Location");
            visibleProperties.Add("Size");
        }

        #region XmlConfigurable Members

        /// <summary>
        /// An empty element is skipped, which keeps the constructor's position and size.
        /// </summary>
        public override void ReadXml(XmlReader reader)
        {
            if (reader.IsEmptyElement)
                return;

            reader.MoveToContent();

            ReadBaseAttr(reader);
        }

        public override void WriteXml(XmlWriter writer)
        {
            writer.WriteStartElement("videosym");
                       
            WriteBaseAttr(writer);
            
            writer.WriteEndElement();
        }

        #endregion

        
        protected override void OnPaint(Graphics g)
        {
            m_canvas.SetSurface(g);
            // Bounds is filled directly, so no border or text is drawn.
            m_canvas.FillSolidRect(Bounds, Globals.COLOR_BLACK);
        }

        public override string ToString()
        {
            return "Video";
        }

        protected internal override Style GetParentStyle()
        {
            return null;
        }
    }
}
