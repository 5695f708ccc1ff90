using System;
using System.Drawing;
using System.Xml;
using GalveDex.Core;
using GalveDex.Core.Enums;
using GalveDex.GUI.Drawing;
using GalveDex.GUI.Transparent;

namespace GalveDex.Dialogs.Items
{
	/// <inheritdoc />
	public abstract class BaseItem : TControl
	{
		// XML Node
		protected XmlNode Node;
		// element name
		private string cn;
		// wich element it belongs
		private CRect box;
		// setting text font to something else
		private Font textFont = DialogsGlobals.TextFont;
		// font size override
		private int overrideFontSize = -1;
		// font flags override
		protected int overrideFontFlags = -1;

		/// <summary>
		/// The parent Dialog object
		/// </summary>
		protected Dialog ParentDialog;
		/// <summary>
		/// Xml tag from this item
		/// </summary>
		public string XmlTag => Node.Name;
		/// <summary>
		/// The name of this item
		/// </summary>
		public string ItemName
		{
			get => cn;
			set => cn = value;
		}
		/// <summary>
		/// sets bounds for the item
		/// </summary>
		public CRect Box
		{
			get => box;
			// box is stored before bounds are computed, so ResizeableHorizontaly and
			// ResizeableVerticaly reflect the XML values.
			set => SetBounds(box = value);
		}
		/// <summary>
		/// sets the canvas for this item
		/// </summary>
		public CCanvas m_canvas;
		/// <summary>
		/// Translation text for this item
		/// </summary>
		public string Translation = null;
		/// <summary>
		/// Tell if this element is displayed on the theme surface
		/// </summary>
		public bool Displayed = true;
		/// <summary>
		/// Setting a new size for the font
		/// </summary>
		protected Font TextFont
		{
			get => textFont;
			set
			{
				// Once XML has set a font size, later font assignments are ignored; XML font flags
				// keep their style on the assigned font. Bounds are still recomputed, because the
				// default size follows the font height.
				if(overrideFontSize == -1) textFont = overrideFontFlags == -1 ? value : new Font(value, textFont.Style);
				SetBounds(box);
			}
		}

		// initialises item (setting defaults)
		protected BaseItem(Dialog parent, XmlNode node)
		{
			ParentDialog = parent;
			Node = node;
			// Throws if name, l, t, r or b is missing, or if a coordinate is not an integer.
			ItemName = node.Attributes["name"].Value;
			Box = new CRect(Convert.ToInt32(node.Attributes["l"].Value), Convert.ToInt32(node.Attributes["t"].Value), Convert.ToInt32(node.Attributes["r"].Value), Convert.ToInt32(node.Attributes["b"].Value));

			// check for a font element
			XmlNode subnode = node.FirstChild;
			// Only the first child element is checked for a font override.
			if (subnode?.Name == "font" && subnode.Attributes != null)
			{
				foreach (XmlAttribute attri in subnode.Attributes)
				{
					switch (attri.Name)
					{
						case "size":
							{
								overrideFontSize = Convert.ToInt32(attri.Value, 10);
								// Attribute order matters: a size after flags replaces the styled
								// font with a regular one in the loaded family.
								textFont = new Font(LXFontLoader.pfc.Families[0], overrideFontSize, GraphicsUnit.Pixel);
								SetBounds(box);
								break;
							}
						case "flags":
							{
								overrideFontFlags = Convert.ToInt32(attri.Value, 10);
								FontFlags ffFlags = (FontFlags) overrideFontFlags;
								FontStyle fontStyle = FontStyle.Regular;

								if ((ffFlags & FontFlags.FF_ITALIC) == FontFlags.FF_ITALIC)
									fontStyle |= FontStyle.Italic;
								if((ffFlags & FontFlags.FF_BOLD) == FontFlags.FF_BOLD)
									fontStyle |= FontStyle.Bold;
								if((ffFlags & FontFlags.FF_UNDERLINE) == FontFlags.FF_UNDERLINE)
									fontStyle |= FontStyle.Underline;

								// The style is applied to whatever font is current, so a size
								// given earlier is kept.
								textFont = new Font(textFont, fontStyle);
								break;
							}
					}
				}
			}

			m_canvas = new CCanvas(null);
			m_canvas.SetBrushColor(Color.FromArgb(40, 40, 40));
			m_canvas.SetPenColor(Color.Transparent);
		}

		// settings bounds for the item
		protected virtual void SetBounds(CRect rect)
		{
			// A width or height of zero or less falls back to the font height in both directions.
			int defaultSize = Convert.ToInt32(TextFont.GetHeight());
			Bounds = new Rectangle(rect.Left, rect.Top, (rect.Width > 0 ? rect.Width : defaultSize), (rect.Height > 0 ? rect.Height : defaultSize));
		}

		/// <summary>
		/// Check if we are able to resize this item horizontaly
		/// </summary>
		public bool ResizeableHorizontaly => box.Width > 0;
		/// <summary>
		/// Check if we are able to resize this item verticaly
		/// </summary>
		public bool ResizeableVerticaly => box.Height > 0;

		/// <summary>
		/// Check if the width or height are zero or negative
		/// </summary>
		/// <returns>true if width or height are zero or negative</returns>
		public bool NeedSize()
		{
			return Box.Width <= 0 || Box.Height <= 0;
		}

		/// <summary>
		/// Create a xml node for writing the updated settings into xml
		/// </summary>
		/// <param name="doc">the xml document the node belongs to</param>
		/// <returns>an xml node</returns>
		public virtual XmlNode CreateNode(XmlDocument doc)
		{
			// l, t, r, b and name are rewritten from the item. All other attributes are copied
			// unchanged and in their original order. Children are imported because they belong to
			// the source document.
			XmlNode newNode = doc.CreateElement(XmlTag);

			if (newNode.Attributes == null)
				return newNode;

			if (Node.Attributes != null && Node.Attributes.Count > 0)
			{
				// Copying attributes
				foreach (XmlAttribute current in Node.Attributes)
				{
					XmlAttribute newAttribute = doc.CreateAttribute(current.Name);
					switch (current.Name)
					{
						case "name":
							newAttribute.Value = ItemName;
							break;
						case "l":
							newAttribute.Value = Box.Left.ToString();
							break;
						case "t":
							newAttribute.Value = Box.Top.ToString();
							break;
						case "r":
							newAttribute.Value = Box.Right.ToString();
							break;
						case "b":
							newAttribute.Value = Box.Bottom.ToString();
							break;
						default:
							newAttribute.Value = current.Value;
							break;
					}
					newNode.Attributes.Append(newAttribute);
				}
			}

			if (Node.ChildNodes != null && Node.ChildNodes.Count > 0)
			{
				// copy subnodes
				foreach (XmlNode node in Node.ChildNodes)
					newNode.AppendChild(doc.ImportNode(node, true));
			}

			return newNode;
		}
	}
}
