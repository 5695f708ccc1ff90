/*
 * Shows one of three bundled pictures, picked at random when the symbol is created. The picture is
 * scaled to fit the control while keeping its aspect ratio and is centred on a black fill. Only
 * base attributes are written to XML, so the picture choice itself is not stored.
 */
using System;
using System.Drawing;
using System.Xml;
using System.Xml.Serialization;
using System.Windows.Forms;
using GalveDex.Core;
using GalveDex.Properties;
using GalveDex.Symbols.Base;
using GalveDex.XML.Structure.Base;

namespace GalveDex.Symbols
{
	[Serializable]
	public class PicSym : NavSym
	{
		/// <summary>
		/// Shared by every instance, so consecutive symbols draw from one random sequence.
		/// </summary>
		static private System.Random rand = new Random();
		private Bitmap image = Properties.Resources.pic1;
		
		public PicSym(PageBase parent) : base(parent, false, 0, 0, 200, 200)
		{
			visibleProperties.Clear();
			visibleProperties.AddRange(new string [] { "Location","Size" });

			switch (rand.Next(3)) //pick a random picture
			{
				case 0:
					image = Properties.Resources.pic1;
					break;
				case 1:
					image = Properties.Resources.pic2;
					break;
				case 2:
					image = Properties.Resources.pic3;
					break;
			}
			MinimumSize = new Size(20, 20);
		}
		protected override void OnPaint(Graphics g)
		{
			// Both axes use the smaller of the two ratios. E.g. a 200x200 control and a 400x100
			// image give 0.5, so the image is drawn 200x50, starting 75 pixels below Top.
			float fx = (float)Width / (float)image.Width;
			float fy = (float)Height / (float)image.Height;
			if (fx>fy)
				fx = fy;
			int x, y;
			int cx,cy;
			x = (int)(Left + (Width - image.Width*fx)/2);
			y = (int)(Top + (Height - image.Height * fx) / 2);
			cx = (int)(image.Width * fx);
			cy  = (int)(image.Height * fx);
			g.FillRectangle(new SolidBrush(Color.Black), Bounds);
			g.DrawImage(image, new Rectangle(x, y, cx, cy), new Rectangle(0, 0, image.Width, image.Height), GraphicsUnit.Pixel);		
		}

		protected internal override GalveDex.Symbols.Base.Style GetParentStyle()
		{
			return null;
		}

		public override void ReadXml(XmlReader reader)
		{
			reader.MoveToContent();

			ReadBaseAttr(reader);
		}

		public override void WriteXml(XmlWriter writer)
		{
			writer.WriteStartElement("picsym");

			WriteBaseAttr(writer);

			writer.WriteEndElement();
		}

		public override string ToString()
		{
			return "Picture";
		}	
	}
}
