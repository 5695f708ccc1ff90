/*
 * Fills the symbol's bounds with a bundled 3D map picture, cropped to the aspect ratio of the
 * bounds so it is not stretched. The constructor picks a portrait or landscape picture from the
 * shape of the device screen. XML holds only base attributes.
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
using GalveDex.XML.Structure;
using GalveDex.Events;
using GalveDex.XML.Structure.Base;

namespace GalveDex.Symbols
{
	[Serializable]
	public class Map3DSym : NavSym
	{
		private Bitmap map3d;

		public Map3DSym(PageBase parent)
			: base(parent, false, 0, 0, Int32.MaxValue, Int32.MaxValue)
		{
			visibleProperties.Clear();
			visibleProperties.AddRange(new string[] { "Location", "Size" });

			map3d = Device.ScreenSize.Width < Device.ScreenSize.Height ? Properties.Resources.map3dP : Properties.Resources.map3dL;
		}

		protected override void OnPaint(Graphics g)
		{
			// Drawing is skipped when there is no image or when a zero height would break a ratio.
			if (map3d == null || map3d.Height == 0 || Bounds.Height == 0)
				return;

			float imageRatio = (float)map3d.Width / (float)map3d.Height;
			float boundsRatio = (float)Bounds.Width / (float)Bounds.Height;

			RectangleF srcRect;
			RectangleF destRect = new RectangleF(Bounds.X, Bounds.Y, Bounds.Width, (float)Bounds.Height);

			// A relatively narrower image keeps its full width and is cropped top and bottom.
			// Example: an 800x600 image in 400x100 bounds gives a source height of 800/4 = 200
			// starting at y 200. Otherwise the full height is kept and the sides are cropped.
			if (imageRatio < boundsRatio) {
				float scale = map3d.Width / boundsRatio;
				srcRect = new RectangleF(0, (map3d.Height - scale) * 0.5f, map3d.Width, scale);
			} else {
				float scale = map3d.Height * boundsRatio;
				srcRect = new RectangleF((map3d.Width - scale) * 0.5f, 0, scale, map3d.Height);
			}
			
			g.DrawImage(this.map3d, destRect, srcRect, GraphicsUnit.Pixel);
		}

		protected override void OnSizeChanged( EventArgs e )
		{
			base.OnSizeChanged(e);
		}

		protected internal override Style GetParentStyle()
		{
			return  null;
		}

		public override void ReadXml(XmlReader reader)
		{
			reader.MoveToContent();
			ReadBaseAttr(reader);
		}

		public override void WriteXml(XmlWriter writer)
		{
			writer.WriteStartElement("map3dsym");
			WriteBaseAttr(writer);
			writer.WriteEndElement();
		}

		public override string ToString()
		{
			return "3D Map";
		}
	}
}
