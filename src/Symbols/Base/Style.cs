using System;
using System.Collections.Generic;
using System.Drawing;
using System.ComponentModel;
using System.Collections;
using System.Xml;
using System.Windows.Forms;
using System.Reflection;
using System.Threading;

using GalveDex.GUI.Editors.ColorEditor;
using GalveDex.GUI.Transparent;
using GalveDex.Core;
using GalveDex.Core.Enums;
using GalveDex.Core.Converters;
using GalveDex.Devices;

namespace GalveDex.Symbols.Base
{
	/// <summary>
	/// Font and color settings of a style.
	/// </summary>
	[Serializable]
	public class Style : INotifyPropertyChanged, IPropertyFilter, IFont, IHaveStyle
	{
		/// <summary>
		/// Kept out of binary serialization so subscribers are not serialized with the style.
		/// </summary>
		[NonSerialized]
		private PropertyChangedEventHandler _PropertyChanged;
		/// <summary>
		/// Occurs when a property value changes.
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged
		{
			add
			{
				// Lock-free add: if another thread swaps the delegate between the read and the
				// exchange, CompareExchange returns the newer value and the loop retries on it, so
				// no subscription is lost.
				PropertyChangedEventHandler handler = _PropertyChanged;
				PropertyChangedEventHandler assumed;
				do
				{
					assumed = handler;
					PropertyChangedEventHandler newEvent = (PropertyChangedEventHandler)Delegate.Combine(assumed, value);
					handler = Interlocked.CompareExchange(ref _PropertyChanged, newEvent, assumed);
				} while (handler != assumed);
			}
			// Same retry loop as add; removing a handler that was never added leaves the delegate
			// unchanged.
			remove
			{
				PropertyChangedEventHandler handler = _PropertyChanged;
				PropertyChangedEventHandler assumed;
				do
				{
					assumed = handler;
					PropertyChangedEventHandler newEvent = (PropertyChangedEventHandler)Delegate.Remove(assumed, value);
					handler = Interlocked.CompareExchange(ref _PropertyChanged, newEvent, assumed);
				} while (handler != assumed);
			}
		}

		#region data members

		/// <summary>
		/// Name of <see cref="Style"/> if style is serialized
		/// </summary>
		protected string xmlTag;

		#region LXFontIface implementation 

		/// <summary>
		/// border color
		/// </summary>
		protected Color	m_colorPen; 

		/// <summary>
		/// background color
		/// </summary>	
		protected Color	m_colorBrush;

		/// <summary>
		/// font size
		/// </summary>
		protected int fontSize = 20;

		/// <summary>
		/// font color
		/// </summary>
		protected Color m_colorFont;

		/// <summary>
		/// font alignment
		/// </summary>
		protected TextAlign m_align;

		/// <summary>
		/// font flags
		/// </summary>
		protected FontFlags m_fflags;
		#endregion
		#endregion

		/// <summary>
		/// the parent <see cref="TPanel"/> that the 
		/// style applies to
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public TPanel Parent
		{
			get{return null;}
		}

		private ArrayList visibleProperties = new ArrayList();
		/// <summary>
		/// The visible properties in the UI
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public ArrayList VisibleProperties
		{
			get{return visibleProperties;}
		}

		#region Constructor
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="type">The type of style</param>
		/// <param name="device">The LXDevice</param>
		public Style(StyleType type, LXDevice device)
		{
			this.styleType = type;

			// set up properties to display
			visibleProperties.AddRange(new string[] {"BackgroundColor", "BorderColor", "FontFlags", "FontSize",
														"TextAlignment", "TextColor"});

			// get defaults
			switch(type)
			{
				case StyleType.Local:
					break;

				case StyleType.Title:
					xmlTag = "style_title";
					// xmlTag is set before the device call, so the device receives a style that
					// already has its type and tag. Non-Local types need a non-null device.
					device.TitleStyleDefaults(this);

					// there isn't any border on the title
					visibleProperties.Remove("BorderColor");
					break;

				case StyleType.Data:
					xmlTag = "style_data";
					device.DataStyleDefaults(this);
					break;

				case StyleType.Single:
					xmlTag = "style_single";
					device.SingleStyleDefaults(this);
					break;

				default:
					// Unknown types are rejected after the type has been stored.
					throw(new ArgumentOutOfRangeException("type"));
			}
		}
		#endregion 

		#region IHaveStyle implementation
		/// <summary>
		/// Create a cloned <see cref="Style"/> object
		/// </summary>
		/// <returns>A new <see cref="Style"/> object created from this one</returns>
		public Style GetStyle()
		{
			// Local skips the device call, so null is accepted here; the clone's xmlTag stays
			// null.
			Style newStyle = new Style(StyleType.Local, null);

			// Goes through the setters, so a source size below 7 leaves the clone at the default
			// 20.
			newStyle.FontSize = this.fontSize;
			newStyle.FontFlags = this.m_fflags;
			newStyle.TextColor = this.m_colorFont;
			newStyle.BorderColor = this.m_colorPen;
			newStyle.BackgroundColor = this.m_colorBrush;
			newStyle.TextAlignment = this.m_align;

			return newStyle;
		}

		/// <summary>
		/// Set the data of a <see cref="Style"/> object into this one
		/// </summary>
		/// <param name="s">The <see cref="Style"/> to set from</param>
		public void SetStyle(Style s)
		{
			// Each assignment raises its own PropertyChanged, so one call can raise up to six
			// events.
			FontSize = s.FontSize;
			FontFlags = s.FontFlags;
			TextColor = s.TextColor;
			BorderColor = s.BorderColor;
			BackgroundColor = s.BackgroundColor;
			TextAlignment = s.TextAlignment;
		}
		#endregion

		#region Serialization implementation
		/// <summary>
		/// Read data from Xml into this <see cref="Style"/>
		/// </summary>
		/// <param name="reader">The <see cref="XmlReader"/> containing 
		/// the style data</param>
		public void ReadXml(XmlReader reader)
		{
			reader.MoveToContent();
			//get style attributes, if any
			string attr;
			// The style element's attributes must be read before ReadStartElement moves past it. A
			// missing attribute keeps the current value.
			attr = reader.GetAttribute("bg");
			if (attr != null)
				m_colorBrush = Tools.ConvertToColor(attr);

			attr = reader.GetAttribute("clr");
			if (attr != null)
				m_colorPen = Tools.ConvertToColor(attr);

			// Throws XmlException if the element name differs from the tag this style type writes.
			reader.ReadStartElement(xmlTag);
			reader.MoveToContent();
		
			if (reader.LocalName != "font")
				throw new XmlException(GalveDex.Language.Lang.GetString("Exception_InvalidElement") + 
					reader.LocalName);
			// get font attributes
			attr = reader.GetAttribute("flags");
			if (attr != null)
				this.m_fflags = (FontFlags)uint.Parse(attr);

			attr = reader.GetAttribute("align");
			if (attr != null)
				this.m_align = (TextAlign)uint.Parse(attr);

			attr = reader.GetAttribute("color");
			if (attr != null)
				m_colorFont = Tools.ConvertToColor(attr);

			attr = reader.GetAttribute("size");
			if (attr != null)
				this.fontSize = int.Parse(attr);

			// ReadElementString consumes a non-empty font element with its end tag and throws if
			// it holds child elements. An empty font element needs only Read.
			if (!reader.IsEmptyElement)
			{
				reader.ReadElementString("font");
			}
			else
				reader.Read();
			// Closes the outer style element.
			reader.ReadEndElement();

			// Convert bad data to the better font flag.
			if ((m_fflags & (FontFlags.FF_OUTLINE | FontFlags.FF_OUTLINE2)) == 0)
				m_fflags |= FontFlags.FF_SMOOTH;	
		}

		/// <summary>
		/// Write the data of this <see cref="Style"/> as Xml
		/// </summary>
		/// <param name="writer">The <see cref="XmlWriter"/> to write to</param>
		public void WriteXml(XmlWriter writer)
		{
			// Element and attribute names must match those ReadXml expects.
			writer.WriteStartElement(xmlTag);
			writer.WriteAttributeString("bg", Tools.ConvertToHex(m_colorBrush));
			writer.WriteAttributeString("clr", Tools.ConvertToHex(m_colorPen));
		
			writer.WriteStartElement("font");
			// Enums are written as their unsigned numbers, the form ReadXml parses back.
			writer.WriteAttributeString("flags", ((uint)this.FontFlags).ToString());
			writer.WriteAttributeString("align", ((uint)this.TextAlignment).ToString());
			writer.WriteAttributeString("color", Tools.ConvertToHex(m_colorFont));
			writer.WriteAttributeString("size", fontSize.ToString());
			writer.WriteEndElement();
			writer.WriteEndElement();
		}
		#endregion

		#region IFont implementation

		#region Font properties

		/// <summary>
		/// Background color of the style
		/// </summary>
		[SRDisplayName("DisplayName_BackgroundColor"),
		Browsable(true),
		SRCategory("Category_Color"),
		SRDescription("Description_BackgroundColor"),
		Editor(typeof(CustomColorEditor), typeof(System.Drawing.Design.UITypeEditor))]
		public Color BackgroundColor
		{
			get { return m_colorBrush; }
			set
			{
				SetProperty(ref this.m_colorBrush, value);
			}
		}

		/// <summary>
		/// Border color of the style
		/// </summary>
		[SRDescription("Description_BorderColor"),
		SRDisplayName("DisplayName_BorderColor"), 
		SRCategory("Category_Color"),
		Browsable(true),
		Editor(typeof(CustomColorEditor), typeof(System.Drawing.Design.UITypeEditor))]
		public Color BorderColor
		{
			get { return m_colorPen; }
			set
			{
				SetProperty(ref this.m_colorPen, value);
			}
		}

		/// <summary>
		/// Font color of the style
		/// </summary>
		[Browsable(true), 
		SRDisplayName("DisplayName_TextColor"),
		SRCategory("Category_Color"), 
		SRDescription("Description_TextColor"),
		Editor(typeof(CustomColorEditor), typeof(System.Drawing.Design.UITypeEditor))]
		public Color TextColor
		{
			get { return m_colorFont; }
			set { SetProperty(ref this.m_colorFont, value);}
		}

		/// <summary>
		/// Font alignment of the style
		/// </summary>
		[Browsable(true), 
		SRDisplayName("DisplayName_TextAlignment"), 
		SRCategory("Category_Font")]
		public TextAlign TextAlignment
		{
			get { return m_align; }
			set{ SetProperty(ref this.m_align, value); }
		}

		/// <summary>
		/// Font flags (bold, italic, etc)
		/// </summary>
		[SRDisplayName("DisplayName_FontStyle"), 
		Browsable(true), 
		SRCategory("Category_Font")]
		public FontFlags FontFlags
		{
			get{return m_fflags;}
			set{ SetProperty(ref this.m_fflags, value); }
		}

		/// <summary>
		/// Font size
		/// </summary>
		[TypeConverter(typeof(FontSizeConverter)), 
		SRDisplayName("DisplayName_FontSize"), 
		SRCategory("Category_Font"), 
		Browsable(true)]
		public int FontSize
		{
			get{return fontSize;}
			set 
			{
				// Sizes below 7 are ignored without an exception or a change event.
				if (value < 7)
					return;
				SetProperty(ref this.fontSize, value); 
			}
		}
		#endregion
		#endregion

		#region Properties
		/// <summary>
		/// Style name
		/// </summary>
		[Browsable(false)]
		public string Name
		{
			get{return xmlTag;}
		}

		private StyleType styleType;

		/// <summary>
		/// Type of style
		/// </summary>
		public StyleType StyleType
		{
			get{return styleType;}
		}

		#endregion

		/// <summary>
		/// Helper to set private fields and raise PropertyChanged event
		/// </summary>
		/// <typeparam name="T">The type of the property</typeparam>
		/// <param name="propertyField">The field holding the property value</param>
		/// <param name="value">The new value</param>
		/// <returns><b>true</b> if the value changed, else <b>false</b></returns>
		protected bool SetProperty<T>(ref T propertyField, T value)
		{
			// Values are boxed and compared with Equals, so assigning the current value raises no
			// event.
			if (!object.Equals(value, propertyField)) // make sure value has really changed
			{
				propertyField = value;
				// DynamicInvoke wraps any exception thrown by a handler in a
				// TargetInvocationException.
				Invoke(new MethodInvoker(OnPropertyChanged));
				return true;
			}
			else
			{
				return false;
			}

		}

		/// <summary>
		/// Raises the <see cref="PropertyChanged"/> event.
		/// </summary>
		protected virtual void OnPropertyChanged()
		{
			if (_PropertyChanged != null)
			{
				// A null property name tells listeners that all properties may have changed.
				_PropertyChanged(this, new PropertyChangedEventArgs(null));
			}
		}

		/// <summary>
		/// Executes the given method.
		/// </summary>
		public object Invoke(Delegate method)
		{
			return Invoke(method, null);
		}

		/// <summary>
		/// Executes the given method with the given arguments.
		/// </summary>
		public object Invoke(Delegate method, object[] args)
		{
			return method.DynamicInvoke(args);
		}

		/// <summary>
		/// ToString override
		/// </summary>
		/// <returns>A <see cref="string"/> representation of <c>this</c></returns>
		public override string ToString()
		{
			return this.styleType.ToString();
		}

		/// <summary>
		/// Equals override
		/// </summary>
		/// <param name="obj">The object to compare against this one</param>
		/// <returns><b>true</b> if the objects are equal,
		/// else <b>false</b></returns>
		public override bool Equals(object obj)
		{
			// Only the style type is compared, so two styles of the same type with different
			// colours are equal. This matches GetHashCode.
			if (obj == null || GetType() != obj.GetType()) 
			{
				return false;
			} 
			else
			{
				if(!obj.ToString().Equals(this.ToString())) 
				{
					return false;
				}
			}

			return true;
		}

		/// <summary>
		/// GetHashCode override
		/// </summary>
		/// <returns>The hash code of the style type</returns>
		public override int GetHashCode()
		{
			return this.styleType.GetHashCode();
		}

		#region IHaveStyle implementation
		/// <summary>
		/// Invalidate the style
		/// </summary>
		public void Invalidate() {}
		#endregion
	}
}
