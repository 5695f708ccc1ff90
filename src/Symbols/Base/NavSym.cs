using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Xml;

using GalveDex.Core;
using GalveDex.Core.Converters;
using GalveDex.Core.Enums;
using GalveDex.Devices;
using GalveDex.GUI.Drawing;
using GalveDex.GUI.Editors.ColorEditor;
using GalveDex.GUI.Transparent;
using GalveDex.XML.Structure.Base;

namespace GalveDex.Symbols.Base
{
	/// <summary>
	/// Base of every symbol on a page. The colours, font and alignment live in m_canvas. While
	/// UseParentStyle is set they follow the page style that GetParentStyle returns; setting one of
	/// them through its property turns UseParentStyle off.
	/// </summary>
	/// <remarks>
	/// XML layout shared by all symbols: the base attributes name (only when not empty), left,
	/// top, width, height and parentstyle (0/1); the colour attributes bg (background) and clr
	/// (border); and a child element &lt;font flags="uint" align="uint" color="hex" size="px"/&gt;.
	/// </remarks>
	[Serializable]
	public abstract class NavSym : TControl, IPropertyFilter
	{
		/// <summary>
		/// Marks a needle or reference value that is not available.
		/// </summary>
		public const double INVALID_NEEDLE_VALUE = -16384;

		/// <summary>
		/// Drawing state of the symbol: colours, pen, font and alignment.
		/// </summary>
		protected internal CCanvas m_canvas;

		/// <summary>
		/// Names of the properties shown in the property grid.
		/// </summary>
		protected ArrayList visibleProperties = new ArrayList();

		/// <summary>
		/// Set by symbols that may appear more than once on a page.
		/// </summary>
		protected bool multipleAllowed = false;

		private bool useParentStyle;
		private PageBase parentPage;

		#region Constructor
		/// <summary>
		/// Creates a symbol at x, y with the size w x h, cut to the device screen. The page may be
		/// null; the symbol then has no device and no page style.
		/// </summary>
		/// <param name="page">The page the symbol belongs to</param>
		/// <param name="useParentStyle">Whether the symbol starts out following its page style</param>
		protected NavSym(PageBase page, bool useParentStyle, int x, int y, int w, int h)
		{
			parentPage = page;
			m_canvas = new CCanvas(this);

			visibleProperties.AddRange(new string[] { "Location", "Size", "UseParentStyle", "CurrentStyle",
				"BackgroundColor", "BorderColor", "TextColor", "FontFlags" });

			if (Device != null)
			{
				w = Math.Min(w, Device.ScreenSize.Width);
				h = Math.Min(h, Device.ScreenSize.Height);
			}
			SetBounds(x, y, w, h);

			// Only the values are taken here; the symbol follows later style changes once it is
			// shown on a panel (OnParentChanged), cloned (OnDeserialized) or UpdateStyle is called.
			this.useParentStyle = useParentStyle;
			if (useParentStyle && page != null)
				m_canvas.SetStyle(GetParentStyle(), false);
		}
		#endregion

		#region Page and device
		/// <summary>
		/// The page this symbol belongs to.
		/// </summary>
		[Browsable(false)]
		public PageBase ParentPage
		{
			get { return parentPage; }
			set { parentPage = value; }
		}

		/// <summary>
		/// The device of the profile the page belongs to, or null when the symbol is not on a page
		/// of a profile.
		/// </summary>
		[Browsable(false)]
		public LXDevice Device
		{
			get { return ParentPage?.Parent?.Parent?.Device; }
		}

		/// <summary>
		/// The visible properties in the UI
		/// </summary>
		[Browsable(false)]
		public ArrayList VisibleProperties
		{
			get { return visibleProperties; }
		}
		#endregion

		#region Style
		/// <summary>
		/// The page style this symbol follows, or null when it has none.
		/// </summary>
		protected internal abstract Style GetParentStyle();

		/// <summary>
		/// Whether the symbol takes its colours and font from the page style.
		/// </summary>
		[Browsable(true), Category("Style"), DisplayName("Use Page Style"),
		TypeConverter(typeof(YesNoConverter))]
		public bool UseParentStyle
		{
			get { return useParentStyle; }
			set { SetProperty("UseParentStyle", ref useParentStyle, value, new MethodInvoker(UpdateStyle)); }
		}

		/// <summary>
		/// The style in use: the page style while UseParentStyle is set, else the symbol's own.
		/// </summary>
		[Browsable(true), Category("Style"), DisplayName("Current Style"), ReadOnly(true)]
		public Style CurrentStyle
		{
			get
			{
				Style style = (useParentStyle && ParentPage != null) ? GetParentStyle() : null;
				return style ?? m_canvas.GetStyle();
			}
		}

		/// <summary>
		/// Binds the canvas to the page style while UseParentStyle is set, so that it takes the
		/// style's values now and on every later change; otherwise releases that binding.
		/// </summary>
		public void UpdateStyle()
		{
			if (ParentPage != null)
				m_canvas.SetStyle(useParentStyle ? GetParentStyle() : null, true);
		}

		/// <summary>
		/// Sets up again what binary serialization drops: the style binding.
		/// </summary>
		public void OnDeserialized()
		{
			UpdateStyle();
		}

		/// <summary>
		/// Called once all symbols of a page are read.
		/// </summary>
		public virtual void OnPageInit()
		{
		}

		/// <summary>
		/// Sets the symbol's own style to its defaults.
		/// </summary>
		public virtual void ApplyDefaultStyle()
		{
		}

		protected override void OnParentChanged(EventArgs e)
		{
			if (Parent != null)
				UpdateStyle();
			base.OnParentChanged(e);
		}
		#endregion

		#region Style properties
		/// <summary>
		/// Background color
		/// </summary>
		[SRDisplayName("DisplayName_BackgroundColor"), Browsable(true), SRCategory("Category_Color"),
		SRDescription("Description_BackgroundColor"), Editor(typeof(CustomColorEditor), typeof(UITypeEditor))]
		public virtual Color BackgroundColor
		{
			get { return m_canvas.GetBrushColor(); }
			set { SetStyleProperty("BackgroundColor", ref m_canvas.m_colorBrush, value, null); }
		}

		/// <summary>
		/// Border color
		/// </summary>
		[SRDisplayName("DisplayName_BorderColor"), Browsable(true), SRCategory("Category_Color"),
		SRDescription("Description_BorderColor"), Editor(typeof(CustomColorEditor), typeof(UITypeEditor))]
		public Color BorderColor
		{
			get { return m_canvas.GetPenColor(); }
			set { SetStyleProperty("BorderColor", ref m_canvas.m_colorPen, value, null); }
		}

		/// <summary>
		/// Text color
		/// </summary>
		[SRDisplayName("DisplayName_TextColor"), Browsable(true), SRCategory("Category_Color"),
		SRDescription("Description_TextColor"), Editor(typeof(CustomColorEditor), typeof(UITypeEditor))]
		public virtual Color TextColor
		{
			get { return m_canvas.GetTextColor(); }
			set { SetStyleProperty("TextColor", ref m_canvas.m_colorFont, value, null); }
		}

		/// <summary>
		/// Text alignment
		/// </summary>
		[SRDisplayName("DisplayName_TextAlignment"), Browsable(true), SRCategory("Category_Font")]
		public TextAlign TextAlignment
		{
			get { return m_canvas.GetTextAlign(); }
			set { SetStyleProperty("TextAlignment", ref m_canvas.m_align, value, null); }
		}

		/// <summary>
		/// Font flags (bold, italic, etc)
		/// </summary>
		[SRDisplayName("DisplayName_FontStyle"), Browsable(true), SRCategory("Category_Font")]
		public FontFlags FontFlags
		{
			get { return m_canvas.GetTextFlags(); }
			set { SetStyleProperty("FontFlags", ref m_canvas.m_fflags, value, null); }
		}

		/// <summary>
		/// Font size in pixels; sizes below 7 are ignored, as in Style.
		/// </summary>
		[TypeConverter(typeof(FontSizeConverter)), SRDisplayName("DisplayName_FontSize"),
		SRCategory("Category_Font"), Browsable(true)]
		public int FontSize
		{
			get { return m_canvas.fontSize; }
			set
			{
				if (value < 7)
					return;
				SetStyleProperty("FontSize", ref m_canvas.fontSize, value, new MethodInvoker(ResetFont));
			}
		}

		/// <summary>
		/// Sets one of the style values; a change ends following the page style.
		/// </summary>
		private void SetStyleProperty<T>(string name, ref T field, T value, MethodInvoker onChanged)
		{
			if (SetProperty(name, ref field, value, onChanged))
				UseParentStyle = false;
		}

		/// <summary>
		/// Drops the canvas font so that it is built again from the canvas text size. The text
		/// flags are kept, since SetFont would add FF_SMOOTH to them.
		/// </summary>
		private void ResetFont()
		{
			FontFlags flags = m_canvas.GetTextFlags();
			m_canvas.SetFont(null);
			m_canvas.SetTextFlags(flags);
		}
		#endregion

		#region Property change
		/// <summary>
		/// Sets a property's field and raises OnPropertyChanged when the value really changed.
		/// </summary>
		/// <returns><b>true</b> if the value changed, else <b>false</b></returns>
		protected bool SetProperty<T>(string name, ref T field, T value)
		{
			return SetProperty(name, ref field, value, null);
		}

		/// <summary>
		/// Sets a property's field; when the value really changed, runs onChanged (may be null)
		/// and then OnPropertyChanged.
		/// </summary>
		/// <returns><b>true</b> if the value changed, else <b>false</b></returns>
		protected bool SetProperty<T>(string name, ref T field, T value, MethodInvoker onChanged)
		{
			if (object.Equals(value, field))
				return false;
			field = value;
			if (onChanged != null)
				onChanged();
			OnPropertyChanged();
			return true;
		}

		/// <summary>
		/// Called after a property changed; repaints the symbol.
		/// </summary>
		protected virtual void OnPropertyChanged()
		{
			Invalidate();
		}
		#endregion

		#region XML
		public abstract void ReadXml(XmlReader reader);

		public abstract void WriteXml(XmlWriter writer);

		/// <summary>
		/// Reads name, bounds and parentstyle from the symbol element; missing ones keep their values.
		/// </summary>
		protected void ReadBaseAttr(XmlReader reader)
		{
			Name = Tools.ReadStringAttrDef(reader, "name", Name);
			SetBounds(Tools.ReadIntAttrDef(reader, "left", Left), Tools.ReadIntAttrDef(reader, "top", Top),
				Tools.ReadIntAttrDef(reader, "width", Width), Tools.ReadIntAttrDef(reader, "height", Height));
			UseParentStyle = Tools.ReadBoolAttrDef(reader, "parentstyle", useParentStyle);
		}

		/// <summary>
		/// Writes name, bounds and parentstyle to the symbol element.
		/// </summary>
		protected void WriteBaseAttr(XmlWriter writer)
		{
			if (!String.IsNullOrEmpty(Name))
				writer.WriteAttributeString("name", Name);
			writer.WriteAttributeString("left", Left.ToString());
			writer.WriteAttributeString("top", Top.ToString());
			writer.WriteAttributeString("width", Width.ToString());
			writer.WriteAttributeString("height", Height.ToString());
			writer.WriteAttributeString("parentstyle", Tools.BoolToString01(useParentStyle));
		}

		/// <summary>
		/// Reads the background (bg) and border (clr) colours.
		/// </summary>
		protected void ReadColorAttr(XmlReader reader)
		{
			m_canvas.SetBrushColor(Tools.ReadColorAttrDef(reader, "bg", m_canvas.GetBrushColor()));
			m_canvas.SetPenColor(Tools.ReadColorAttrDef(reader, "clr", m_canvas.GetPenColor()));
		}

		/// <summary>
		/// Writes the background (bg) and border (clr) colours.
		/// </summary>
		protected void WriteColorAttr(XmlWriter writer)
		{
			writer.WriteAttributeString("bg", Tools.ConvertToHex(m_canvas.GetBrushColor()));
			writer.WriteAttributeString("clr", Tools.ConvertToHex(m_canvas.GetPenColor()));
		}

		/// <summary>
		/// Reads the font from the &lt;font&gt; child of the symbol element the reader is on.
		/// </summary>
		protected void ReadFontXml(XmlReader reader)
		{
			reader.MoveToElement();
			if (!reader.IsEmptyElement && reader.ReadToDescendant("font"))
				ReadFontAttributes(reader);
		}

		/// <summary>
		/// Reads the font attributes of the &lt;font&gt; element the reader is on, without moving it.
		/// </summary>
		protected void ReadFontAttributes(XmlReader reader)
		{
			m_canvas.fontSize = Tools.ReadIntAttrDef(reader, "size", m_canvas.fontSize);
			ResetFont();
			m_canvas.SetTextFlags((FontFlags)(uint)Tools.ReadIntAttrDef(reader, "flags", (int)m_canvas.GetTextFlags()));
			m_canvas.SetTextAlign((TextAlign)(uint)Tools.ReadIntAttrDef(reader, "align", (int)m_canvas.GetTextAlign()));
			m_canvas.SetTextColor(Tools.ReadColorAttrDef(reader, "color", m_canvas.GetTextColor()));
		}

		/// <summary>
		/// Writes the font as a &lt;font&gt; child element.
		/// </summary>
		protected void WriteFontXml(XmlWriter writer)
		{
			writer.WriteStartElement("font");
			writer.WriteAttributeString("flags", ((uint)m_canvas.GetTextFlags()).ToString());
			writer.WriteAttributeString("align", ((uint)m_canvas.GetTextAlign()).ToString());
			writer.WriteAttributeString("color", Tools.ConvertToHex(m_canvas.GetTextColor()));
			writer.WriteAttributeString("size", m_canvas.fontSize.ToString());
			writer.WriteEndElement();
		}
		#endregion

		#region Equality
		/// <summary>
		/// Symbols are equal when they are of the same class, have the same name and the same
		/// bounds, so a symbol matches its copy on a cloned or pasted page.
		/// </summary>
		public override bool Equals(object obj)
		{
			NavSym other = obj as NavSym;
			return other != null && other.GetType() == GetType() && other.Name == Name && other.Bounds == Bounds;
		}

		/// <summary>
		/// Depends only on the class, since the bounds may change while the symbol is stored.
		/// </summary>
		public override int GetHashCode()
		{
			return GetType().GetHashCode();
		}
		#endregion
	}
}
