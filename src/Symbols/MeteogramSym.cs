/*
 * Previews a bundled meteogram picture scaled to fit inside the symbol and centred in it; XML
 * holds only base attributes.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using System.Drawing.Design;

using GalveDex.Core;
using GalveDex.GUI.Editors;
using GalveDex.Symbols.Base;
using GalveDex.XML.Structure.Base;

namespace GalveDex.Symbols
{
    [Serializable]
    public class MeteogramSym : NavSym
    {
		/// <summary>
		/// The default size is 320x240, and the minimum size set below is 110x80.
		/// </summary>
		public MeteogramSym(PageBase parentPage) : base(parentPage, true, 0, 0, 320, 240)
		{
			visibleProperties.Clear();
			visibleProperties.AddRange(new string[] { "Location",  "Size" });

			MinimumSize = new Size( 110, 80 );
		}

		public override string ToString()
		{
			return "Meteogram";
		}

		protected internal override Base.Style GetParentStyle()
		{
			return  null;
		}

		public override void ReadXml(XmlReader reader)
		{
			reader.MoveToContent();
			ReadBaseAttr( reader );
		}

		public override void WriteXml(XmlWriter writer)
		{
			writer.WriteStartElement( "meteogramsym" );
			WriteBaseAttr( writer );
			
			writer.WriteEndElement();
		}

        protected override void OnPaint(Graphics g)
        {
            Bitmap meteogramImage = Properties.Resources.meteogram_full;

            float horzRatio = (float)Bounds.Width / meteogramImage.Width;
            float vertRatio = (float)Bounds.Height / meteogramImage.Height;
            // Taking the smaller ratio keeps the whole image visible without distortion. Example:
            // 320x240 bounds and a 640x320 image give ratios 0.5 and 0.75, so the image is drawn
            // at 320x160, 40 pixels down.
            float scaleFactor = Math.Min(horzRatio, vertRatio);

            int imgWidth = (int)(meteogramImage.Width * scaleFactor);
            int imgHeight = (int)(meteogramImage.Height * scaleFactor);
            int startX = Bounds.X + ((Bounds.Width - imgWidth) / 2);
            int startY = Bounds.Y + ((Bounds.Height - imgHeight) / 2);

            g.DrawImage(meteogramImage, startX, startY, imgWidth, imgHeight);
        }
    }
}
