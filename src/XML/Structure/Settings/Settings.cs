/*
 * Holds groups of settings (GUI buttons, display brightness, and which flight and navigation data
 * the front seat receives) and moves them to and from XML, reading through an XPathNavigator and
 * writing through an XmlWriter. SettingsBase sets the Init/Load/Save contract, and its static
 * helpers parse or emit single values, returning false and leaving the target untouched on bad
 * input, so defaults set by Init survive a malformed file. Each subclass constructor calls Init
 * before setting its display Text. Load then walks the children of the group's element by local
 * name, and Save writes the group's own element. GUISettings and DoubleSettings keep child
 * elements they do not handle in OtherChilds and write them back through SaveOthers, so those
 * elements survive a load and save.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;
using System.Xml.XPath;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using GalveDex.GUI.Drawing;
using GalveDex.Core.Enums;
using GalveDex.Core;
using GalveDex.Core.Converters;
using System.Drawing.Design;
using GalveDex.XML.Structure;

namespace GalveDex.XML.Structure.Settings
{
	#region USED FOR GUI INFORMING

    /// <summary>
    /// Base element of all see elements and settings.
    /// </summary>
    [Serializable]
    public abstract class SettingsBase
	{
		/// <summary>
		/// Caption for the group, returned by GetDisplayText; each subclass constructor sets it
		/// after calling Init.
		/// </summary>
		protected string Text;
        /// <summary>
        /// Clones of child elements that a subclass's Load does not map to a property; SaveOthers
        /// writes them back verbatim, so they survive a load and save cycle.
        /// </summary>
        protected List<XPathNavigator> OtherChilds = new List<XPathNavigator>();

		/// <summary>
		/// Resets every property to its default; constructors call it before any Load, so values
		/// missing from the XML keep these defaults.
		/// </summary>
		public abstract void Init();
        /// <summary>
        /// Reads the children of the group's element; the shown overrides return false, changing
        /// nothing, when the element has no children.
        /// </summary>
        public abstract bool Load(XPathNavigator nav);
        public abstract void Save(XmlWriter e);

        public string GetDisplayText()
        {
            return Text;
        }

        /// <summary>
        /// Backing flag for IsChanged; Browsable(false) hides the property from a PropertyGrid.
        /// </summary>
        protected bool isChanged = false;

        [Browsable(false)]
        public bool IsChanged
        {
            get { return isChanged; }
            set { isChanged = value; }
        }


		#region Safe Parsing
		/// <summary>
		/// int.TryParse uses the current culture; on failure, including null or empty input, ival
		/// keeps its old value and false is returned.
		/// </summary>
		public static bool ReadInt(string sval, ref int ival)
		{
			int res;
			if (int.TryParse(sval, out res))
			{
				ival = res;
				return true;
			}
			return false;
		}

		public static bool ReadInt(XPathNavigator nav, ref int ival)
		{
			return ReadInt(nav.Value, ref ival);
		}

		public static bool ReadUshort(string sval, ref ushort uval)
		{
			ushort res;
			if (ushort.TryParse(sval, out res))
			{
				uval = res;
				return true;
			}
			return false;
		}

		/// <summary>
		/// Always succeeds; an element with no text yields an empty string rather than leaving sval
		/// unchanged.
		/// </summary>
		public static bool ReadString(XPathNavigator nav, ref string sval)
		{
			sval = nav.Value;
			return true;
		}

		/// <summary>
		/// Enum.Parse is case-sensitive here and also accepts a numeric string, so "2" maps to the
		/// member with value 2. Null, empty or unknown names throw inside the try and give false
		/// with eval unchanged.
		/// </summary>
		public static bool ReadEnum<Tenum>(string sval, ref Tenum eval)
		{
			try
			{
				eval = (Tenum)Enum.Parse(typeof(Tenum), sval);
				return true;
			}
			catch
			{
				return false;
			}
		}

		public static bool ReadEnum<Tenum>(XPathNavigator nav, ref Tenum eval)
		{
			return ReadEnum<Tenum>(nav.Value, ref eval);
		}

		/// <summary>
		/// Expects at least ten characters. The first two are skipped and four hex pairs follow.
		/// The first pair is inverted to form alpha, the second becomes the blue channel, the third
		/// green, and the fourth red. Example: "0x00FF0000" gives A=255, R=0, G=0, B=255. Shorter
		/// strings or non-hex digits throw, are caught, and return false with cval unchanged.
		/// </summary>
		public static bool ReadColor(string sval, ref Color cval)
		{
			try
			{
				int alpha = int.Parse(sval.Substring(2, 2), NumberStyles.HexNumber);
				int red = int.Parse(sval.Substring(4, 2), NumberStyles.HexNumber);
				int green = int.Parse(sval.Substring(6, 2), NumberStyles.HexNumber);
				int blue = int.Parse(sval.Substring(8, 2), NumberStyles.HexNumber);
				cval = Color.FromArgb(255 - alpha, blue, green, red);
				return true;
			}
			catch
			{
				return false;
			}
		}

		/// <summary>
		/// Only the exact strings "1" and "0" are accepted, matching what WriteBool emits; "true"
		/// or any other text returns false and leaves bval unchanged.
		/// </summary>
		public static bool ReadBool(string sval, ref bool bval)
		{
			if (sval == "1")
				bval = true;
			else if (sval == "0")
				bval = false;
			else
				return false;
			return true;
		}

		public static bool ReadBool(XPathNavigator nav, ref bool bval)
		{
			return ReadBool(nav.Value, ref bval);
		}

		public static bool ReadDouble(string sval, ref double dval)
		{
			return Tools.TryParseDouble(sval, ref dval);
		}

		public static bool ReadDouble(XPathNavigator nav, ref double dval)
		{
			return ReadDouble(nav.Value, ref dval);
		}

		public static bool ReadFloat(string sval, ref float fval)
		{
			return Tools.TryParseFloat(sval, ref fval);
		}

		public static bool ReadFloat(XPathNavigator nav, ref float fval)
		{
			return ReadFloat(nav.Value, ref fval);
		}

        /// <summary>
        /// Each of the three attributes is applied only when present and valid, so a partial
        /// element updates only the parts it names. A null navigator or an element with no
        /// attributes changes nothing.
        /// </summary>
        public static void ReadFill(XPathNavigator nav, ref SeeFill f)
        {
            if (nav == null || !nav.HasAttributes)
                return;

            string str;

            str = nav.GetAttribute("pencolor", "");
            if (!string.IsNullOrEmpty(str))
                f.m_pen = Tools.ConvertToColor(str);

            str = nav.GetAttribute("penwidth", "");
            // A penwidth that is missing or not an integer leaves m_penWidth as it was.
            int res = 0;
            if (ReadInt(str, ref res))
                f.m_penWidth = (uint)res;

            str = nav.GetAttribute("brushcolor", "");
            if (!string.IsNullOrEmpty(str))
                f.m_brush = Tools.ConvertToColor(str);

        }


        /// <summary>
        /// Pairs the i-th child element with zc[i] and stops at whichever runs out first. Extra
        /// children are ignored, and array entries without a matching child are skipped.
        /// </summary>
        public static void ReadZoomColor(XPathNavigator nav, ref ZoomColor[] zc)
        {
            if (zc == null || !nav.HasChildren)
                return;

            // The navigator descends into the children here; the MoveToParent at the end returns
            // it to the original element, so the caller's position is unchanged.
            nav.MoveToFirstChild();

            int res = 0;

            for (int i = 0; i < zc.Length; i++)
            {
                ZoomColor z = zc[i];

                if (nav.HasAttributes)
                {
                    // Unlike ReadFill, pencolor and brushcolor are converted even when the
                    // attribute is absent, in which case ConvertToColor receives an empty string.
                    z.fill.m_pen = Tools.ConvertToColor(nav.GetAttribute("pencolor", ""));
                    if (ReadIntAttr(nav, "penwidth", ref res))
                        z.fill.m_penWidth = (uint)res;
                    z.fill.m_brush = Tools.ConvertToColor(nav.GetAttribute("brushcolor", ""));
                    // A missing or invalid zoom attribute leaves the existing zoom level in place.
                    ReadIntAttr(nav, "zoom", ref z.zoom);
                }

                if (!nav.MoveToNext())
                    break;
            }
            nav.MoveToParent();
        }

        /// <summary>
        /// Same walk as ReadZoomColor: each child element is passed to ReadFill for the matching
        /// array slot, and the navigator ends back on the parent.
        /// </summary>
        public static void ReadFills(XPathNavigator nav, ref SeeFill[] sf)
        {
            if (sf == null || !nav.HasChildren)
                return;

            nav.MoveToFirstChild();

            for (int i = 0; i < sf.Length; i++)
            {
                ReadFill(nav, ref sf[i]);

                if (!nav.MoveToNext())
                    break;
            }
            nav.MoveToParent();
        }

        /// <summary>
        /// Walks children in step with the wp array, as in ReadZoomColor, and restores the
        /// navigator to the parent afterwards.
        /// </summary>
        public static void ReadWp(XPathNavigator nav, ref WaypointSettings[] wp)
        {
            if (wp == null || !nav.HasChildren)
                return;

            nav.MoveToFirstChild();
            // Shared scratch value for lb1 and lb2. It is assigned to a label only when its own
            // attribute parsed, so a failed lb2 never copies lb1's number.
            int val = 0;

            for (int i = 0; i < wp.Length; i++)
            {
                WaypointSettings w = wp[i];

                if (nav.HasAttributes)
                {
                    ReadIntAttr(nav, "zoom", ref w.zoom);
                    ReadIntAttr(nav, "len", ref w.len);
                    if (ReadIntAttr(nav, "lb1", ref val))
                        w.LabelOne = (WpLabel)val;
                    if (ReadIntAttr(nav, "lb2", ref val))
                        w.LabelTwo = (WpLabel)val;
                    ReadBoolAttr(nav, "clr", ref w.colorizeLabel);
                    ReadBoolAttr(nav, "single", ref w.singleLineLabel);
                }

                if (!nav.MoveToNext())
                    break;

            }
            nav.MoveToParent();
        }

        /// <summary>
        /// Reads attributes of the current element only. The name is always overwritten, becoming
        /// an empty string when the attribute is missing, while size, align and flags keep old
        /// values when absent or invalid.
        /// </summary>
        public static void ReadFont(XPathNavigator nav, ref SeeFont f)
        {
            int val = 0;
            f.fontName = nav.GetAttribute("name", "");
            ReadIntAttr(nav, "size", ref f.fontSize);
            if (ReadIntAttr(nav, "align", ref val))
                f.align = (TextAlign)(uint)val;
            if (ReadIntAttr(nav, "flags", ref val))
                f.fflags = (FontFlags)(uint)val;

            // Sizes above 100 fall back to 12; for example size="150" loads as 12. Negative or
            // zero sizes pass unchanged.
            if (f.fontSize > 100)
                f.fontSize = 12;

            f.colorFont = Tools.ConvertToColor(nav.GetAttribute("color", ""));
        }

        /// <summary>
        /// Each attribute is read independently, so any missing or malformed one leaves that field
        /// at its previous value. Booleans must be "1"/"0", and the angle and elevation values go
        /// through Tools.TryParseDouble.
        /// </summary>
        public static void ReadObsZone(XPathNavigator nav, ref ObsZoneBase oz)
        {
            ReadEnumAttr<OzStyle>(nav, "style", ref oz.style);
            ReadBoolAttr(nav, "line", ref oz.lineOnly);
            ReadBoolAttr(nav, "aat", ref oz.isAat);
            ReadBoolAttr(nav, "autonext", ref oz.isAutoNext);
            ReadIntAttr(nav, "r1", ref oz.r1);
            ReadIntAttr(nav, "r2", ref oz.r2);
            ReadDoubleAttr(nav, "a1", ref oz.a1);
            ReadDoubleAttr(nav, "a2", ref oz.a2);
            ReadDoubleAttr(nav, "a12", ref oz.a12);
            ReadDoubleAttr(nav, "elev", ref oz.elev);
        }

		#endregion
		#region Safe Attribute Parsing
		public static bool ReadBoolAttr(XPathNavigator nav, string attribute, ref bool bval)
		{
			// XPathNavigator.GetAttribute returns an empty string for a missing attribute, so an
			// absent attribute fails the parse and bval is left unchanged.
			string vals = nav.GetAttribute(attribute, "");
			return ReadBool(vals, ref bval);
		}
		public static bool ReadIntAttr(XPathNavigator nav, string attribute, ref int ival)
		{
			string vals = nav.GetAttribute(attribute, "");
			return ReadInt(vals, ref ival);
		}
		public static bool ReadUshortAttr(XPathNavigator nav, string attribute, ref ushort uval)
		{
			string vals = nav.GetAttribute(attribute, "");
			return ReadUshort(vals, ref uval);
		}
		public static bool ReadEnumAttr<Tenum>(XPathNavigator nav, string attribute, ref Tenum eval)
		{
			string vals = nav.GetAttribute(attribute, "");
			return ReadEnum<Tenum>(vals, ref eval);
		}
		public static bool ReadDoubleAttr(XPathNavigator nav, string attribute, ref double dval)
		{
			string vals = nav.GetAttribute(attribute, "");
			return Tools.TryParseDouble(vals, ref dval);
		}
		public static bool ReadFloatAttr(XPathNavigator nav, string attribute, ref float dval)
		{
			string vals = nav.GetAttribute(attribute, "");
			return Tools.TryParseFloat(vals, ref dval);
		}
		/// <summary>
		/// Treats an empty attribute the same as a missing one: sval keeps its previous value and
		/// false is returned.
		/// </summary>
		public static bool ReadStringAttr(XPathNavigator nav, string attribute, ref string sval)
		{
			string vals = nav.GetAttribute(attribute, "");
			if (string.IsNullOrEmpty(vals))
				return false;
			sval = vals;
			return true;
		}
		#endregion
		#region Safe XML Writing
		/// <summary>
		/// Writes the value as the element's text, the form ReadInt(XPathNavigator, ...) reads back
		/// through nav.Value.
		/// </summary>
		public static void WriteInt(XmlWriter w, string tag, int value)
		{
			w.WriteStartElement(tag);
			w.WriteString(value.ToString());
			w.WriteEndElement();
		}
		public static void WriteBool(XmlWriter w, string tag, bool value)
		{
			w.WriteStartElement(tag);
			w.WriteString(value ? "1" : "0");
			w.WriteEndElement();
		}
		/// <summary>
		/// Packs the array into one string of digits, for example {true, false, true} becomes
		/// "101". An empty array writes an empty element.
		/// </summary>
		public static void WriteBoolArray(XmlWriter w, string tag, bool[] value)
		{
			w.WriteStartElement(tag);
			string str = "";
			foreach(bool b in value)
				str += b ? "1" : "0";
			
			w.WriteString(str);
			w.WriteEndElement();
		}
		public static void WriteDouble(XmlWriter w, string tag, double value)
		{
			w.WriteStartElement(tag);
			// A fixed "." separator and six decimals make the output independent of the current
			// culture; 2.5 is written as "2.500000" and 1.23456789 as "1.234568".
			NumberFormatInfo nfi = new NumberFormatInfo();
			nfi.NumberDecimalSeparator = ".";
			w.WriteString(value.ToString("0.000000", nfi));
			w.WriteEndElement();
		}
		public static void WriteString(XmlWriter w, string tag, string value)
		{
			w.WriteStartElement(tag);
			w.WriteString(value);
			w.WriteEndElement();
		}

        /// <summary>
        /// Attribute names match those read by ReadFill, so the element round-trips through it.
        /// </summary>
        public static void WriteFill(XmlWriter w, string tag, SeeFill c)
        {
            w.WriteStartElement(tag);
            w.WriteAttributeString("brushcolor", Tools.ConvertToHex(c.m_brush));
            w.WriteAttributeString("pencolor", Tools.ConvertToHex(c.m_pen));
            w.WriteAttributeString("penwidth", c.m_penWidth.ToString());
            w.WriteEndElement();
        }

        public static void WriteFont(XmlWriter w, string tag, SeeFont f)
        {
            w.WriteStartElement(tag);
            w.WriteAttributeString("name", f.fontName);
            w.WriteAttributeString("size", f.fontSize.ToString());
            // align and flags are narrowed to a byte, so only the low eight bits are stored; for
            // example, a value of 0x1FF is written as 255.
            w.WriteAttributeString("align", ((byte)(uint)f.align).ToString());
            w.WriteAttributeString("flags", ((byte)(uint)f.fflags).ToString());
            w.WriteAttributeString("color", Tools.ConvertToHex(f.colorFont));
            w.WriteEndElement();
        }

        /// <summary>
        /// Attribute names match ReadObsZone; booleans use "1"/"0" so ReadBoolAttr accepts them,
        /// and angles use six fixed decimals.
        /// </summary>
        public static void WriteObsZone(XmlWriter w, string tag, ObsZoneBase oz)
        {
            w.WriteStartElement(tag);
            w.WriteAttributeString("style", ((int)oz.Style).ToString());
            w.WriteAttributeString("line", oz.LineOnly ? "1" : "0");
            w.WriteAttributeString("aat", oz.IsAat ? "1" : "0");
            w.WriteAttributeString("autonext", oz.IsAutoNext ? "1" : "0");
            w.WriteAttributeString("r1", oz.r1.ToString());
            w.WriteAttributeString("r2", oz.r2.ToString());
            WriteDoubleAttr(w, "a1", oz.a1);
            WriteDoubleAttr(w, "a2", oz.a2);
            WriteDoubleAttr(w, "a12", oz.a12);
            WriteDoubleAttr(w, "elev", oz.elev);
            w.WriteEndElement();
        }
        /// <summary>
        /// Writes one element per call; ReadZoomColor expects such elements as consecutive
        /// children, in array order.
        /// </summary>
        public static void WriteZoomColor(XmlWriter w, string tag, ZoomColor c)
        {
            w.WriteStartElement(tag);
            w.WriteAttributeString("brushcolor", Tools.ConvertToHex(c.fill.m_brush));
            w.WriteAttributeString("pencolor", Tools.ConvertToHex(c.fill.m_pen));
            w.WriteAttributeString("penwidth", c.fill.m_penWidth.ToString());
            w.WriteAttributeString("zoom", c.zoom.ToString());
            w.WriteEndElement();
        }
        /// <summary>
        /// Writes the attributes ReadWp reads; the labels are stored as their integer enum values.
        /// </summary>
        public static void WriteWp(XmlWriter w, string tag, WaypointSettings ws)
        {
            w.WriteStartElement(tag);
            w.WriteAttributeString("zoom", ws.Zoom.ToString());
            w.WriteAttributeString("len", ((int)ws.Len).ToString());
            w.WriteAttributeString("lb1", ((int)ws.LabelOne).ToString());
            w.WriteAttributeString("lb2", ((int)ws.LabelTwo).ToString());
            w.WriteAttributeString("clr", ws.ColorizeLabel ? "1" : "0");
            w.WriteAttributeString("single", ws.SingleLineLabel ? "1" : "0");
            w.WriteEndElement();
        }
		#endregion
		#region Safe XML Attribute Writing
		public static void WriteIntAttr(XmlWriter w, string attrName, int value)
		{
			w.WriteAttributeString(attrName, value.ToString());
		}
		/// <summary>
		/// Same culture-independent six-decimal format as WriteDouble, but as an attribute on the
		/// element currently open.
		/// </summary>
		public static void WriteDoubleAttr(XmlWriter w, string attrName, double value)
		{
			NumberFormatInfo nnfi  = new NumberFormatInfo();
			nnfi.NumberDecimalSeparator = ".";
			w.WriteAttributeString(attrName,value.ToString("0.000000", nnfi));
		}
		#endregion

        /// <summary>
        /// Must be called between WriteStartElement and WriteEndElement of the group's element so
        /// that the preserved children are nested inside it; the true argument also copies default
        /// attributes.
        /// </summary>
        public void SaveOthers(XmlWriter w)
        {
            foreach (XPathNavigator navi in OtherChilds)
                w.WriteNode(navi, true);
        }
	}
    #endregion

    #region GUI
    [Serializable]
	public class GUISettings : SettingsBase
	{
        /// <summary>
        /// Stored in milliseconds, while the ButtonTimeout property works in seconds.
        /// </summary>
        private int buttonTimeout;

		[Category("Buttons"), DisplayName("Show Always")]
        [TypeConverter(typeof(YesNoConverter))]
        public bool ShowAlways
        {
            get;
            set;
        }

		[Category("Buttons"), DisplayName("Use Proximity")]
        [TypeConverter(typeof(YesNoConverter))]
        public bool UseProximity
        {
            get;
            set;
        }

        /// <summary>
        /// The setter clamps to 1..30 seconds and stores milliseconds: setting 45 stores 30000 and
        /// reads back 30, setting 0 stores 1000. Whole-second integer division in the getter drops
        /// any sub-second part loaded from XML.
        /// </summary>
        [DisplayName("Button timeout [s]")]
        [Category("Buttons")]
        public int ButtonTimeout
        {
            get
            {
                return buttonTimeout/1000;
            }
            set
            {
                buttonTimeout = Math.Min(Math.Max(1, value), 30)*1000;
            }
        }

		public GUISettings()
		{
			Init();
			Text = "GUI";
		}

        public override void Init()
        {
            ShowAlways = false;
            UseProximity = true;
            buttonTimeout = 5000;
        }

		/// <summary>
		/// Clears the preserved children first, so repeated loads do not accumulate them. Reading
		/// stops at the last sibling, leaving the navigator on the last child element rather than
		/// on the group element.
		/// </summary>
		public override bool Load(XPathNavigator nav)
		{
            OtherChilds.Clear();
			if (nav.HasChildren == false)
				return false;

            nav.MoveToFirstChild();
			do
			{
				switch (nav.LocalName)
				{
				// btnsize is not mapped to a property; keeping it in OtherChilds is the only way
				// it gets written back by Save.
				case "btnsize":
					OtherChilds.Add(nav.Clone());
					break;
				case "btnshowallways":
                    // ValueAsBoolean accepts "1", "0", "true" and "false" and throws on any other
                    // text, unlike ReadBool, which just returns false.
                    ShowAlways = nav.ValueAsBoolean;
					break;
                case "useproximity":
                    UseProximity = nav.ValueAsBoolean;
                    break;
                case "btntimeout":
                    // Written straight into the millisecond field, bypassing the clamp in the
                    // ButtonTimeout setter, so any integer in the file is kept.
                    buttonTimeout = nav.ValueAsInt;
                    break;
				default:
					OtherChilds.Add(nav.Clone());
					break;
				}
			} while (nav.MoveToNext() == true);
			return true;
		}

		public override void Save(XmlWriter e)
		{
			e.WriteStartElement("gui");

			WriteBool(e, "btnshowallways", ShowAlways);
            WriteBool(e, "useproximity", UseProximity);

            // Writes the raw millisecond value, the same unit Load reads back.
            WriteInt(e, "btntimeout", buttonTimeout);

			// Replays btnsize and any unrecognised children after the known ones, inside the gui
			// element.
			SaveOthers(e);
			e.WriteEndElement();
		}
    }
    #endregion

    #region DSIPLAY

    [Serializable]
    public class DisplaySettings : SettingsBase
    {
        [Category("Brightness"), DisplayName("Value")]
        public int Brightness
        {
            get;
            set;
        }
        [Category("Brightness"), DisplayName("Night Bright")]
        public int NightBright
        {
            get;
            set;
        }
        [Category("Brightness"), DisplayName("Maximum")]
        public int MaxAutoBrightness
        {
            get;
            set;
        }
        [Category("Brightness"), DisplayName("Minimum")]
        public int MinAutoBrightness
        {
            get;
            set;
        }
        [Category(" "), DisplayName("Fade In")]
        public int FadeIn
        {
            get;
            set;
        }
        [Category(" "), DisplayName("Fade Out")]
        public int FadeOut
        {
            get;
            set;
        }
        [Category(" "), DisplayName("Auto")]
        public bool AutoBrightness
        {
            get;
            set;
        }
        [DisplayName("Auto Peripheral Brightness"),Category(" ")]
        public bool AutoPeripheralBrightness
        {
            get;
            set;
        }
        [DisplayName("Night Vision"), Category("?")]
        public bool NightVision
        {
            get;
            set;
        }

        public DisplaySettings()
        {
            Init();
            Text = "Display";
        }

        public override void Init()
        {
            Brightness = 100;
            NightBright = 40;
            MaxAutoBrightness = 80;
            MinAutoBrightness = 20;
            AutoBrightness = true;
            AutoPeripheralBrightness = true;
            NightVision = false;
            FadeIn = 3;
            FadeOut = 30;
        }
        /// <summary>
        /// Unlike the other groups, this Load neither clears nor fills OtherChilds, and Save does
        /// not call SaveOthers, so child elements it does not recognise are not written back. The
        /// navigator is left on the last child element.
        /// </summary>
        public override bool Load(XPathNavigator nav)
        {
            if (nav.HasChildren == false)
                return false;


            string str;

            nav.MoveToFirstChild();
            do
            {
                switch (nav.LocalName)
                {
                    case "auto":
                        // ValueAsBoolean and ValueAsInt throw on malformed text instead of keeping
                        // the default.
                        AutoBrightness = nav.ValueAsBoolean;
                        break;
                    case "autop":
                        AutoPeripheralBrightness = nav.ValueAsBoolean;
                        break;
                    case "fadein":
                        FadeIn = nav.ValueAsInt;
                        break;
                    case "fadeout":
                        FadeOut = nav.ValueAsInt;
                        break;
                    case "brightness":
                        // Brightness values live in attributes of a single element; each attribute
                        // is optional, and a missing one keeps the current value.
                        if (!nav.HasAttributes)
                            break;

                        str = nav.GetAttribute("val", "");
                        if(!string.IsNullOrEmpty(str))
                            Brightness = Convert.ToInt32(str);

                        str = nav.GetAttribute("night", "");
                        if(!string.IsNullOrEmpty(str))
                            NightBright = Convert.ToInt32(str);

                        str = nav.GetAttribute("min", "");
                        if(!string.IsNullOrEmpty(str))
                            MinAutoBrightness = Convert.ToInt32(str);

                        str = nav.GetAttribute("max", "");
                        if (!string.IsNullOrEmpty(str))
                            MaxAutoBrightness = Convert.ToInt32(str);
                        break;

                }

            } while (nav.MoveToNext() == true);
            return true;
        }
        public override void Save(XmlWriter writer)
        {
            writer.WriteStartElement("display");
            WriteBool(writer, "auto", AutoBrightness);
            WriteBool(writer, "autop", AutoPeripheralBrightness);
            WriteInt(writer, "fadein", FadeIn);
            WriteInt(writer, "fadeout", FadeOut);
            // Mirrors the nested layout Load expects: the four brightness values as attributes of
            // one brightness element, inside display.
            writer.WriteStartElement("brightness");
            WriteIntAttr(writer, "val", Brightness);
            WriteIntAttr(writer, "night", NightBright);
            WriteIntAttr(writer, "min", MinAutoBrightness);
            WriteIntAttr(writer, "max", MaxAutoBrightness);
            writer.WriteEndElement();
            writer.WriteEndElement();
        }

    }
    #endregion

    #region DOUBLE
    [Serializable]
	public class DoubleSettings : SettingsBase
	{
        private bool mc;
        private bool bal;
        private bool bugs;
        private bool wpt;
        private bool apt;
        private bool tsk;

        [TypeConverter(typeof(YesNoConverter)),DisplayName("MacCready"),Category("Received flight parameters")]
        public bool Mc
        {
            set { mc = value; }
            get { return mc; }
        }
        [Category("Received flight parameters"), DisplayName("Ballast"),TypeConverter(typeof(YesNoConverter))]
        public bool Bal
        {
            set { bal = value; }
            get { return bal; }
        }
        [DisplayName("Bugs"),TypeConverter(typeof(YesNoConverter)),Category("Received flight parameters")]
        public bool Bugs
        {
            set { bugs = value; }
            get { return bugs; }
        }
        [DisplayName("Waypoint"), Category("Received navigational data"),TypeConverter(typeof(YesNoConverter))]
        public bool Wpt
        {
            set { wpt = value; }
            get { return wpt; }
        }
        [TypeConverter(typeof(YesNoConverter)),DisplayName("Airport"),Category("Received navigational data")]
        public bool Apt
        {
            set { apt = value; }
            get { return apt; }
        }
        [DisplayName("Task"),TypeConverter(typeof(YesNoConverter)),Category("Received navigational data")]
        public bool Tsk
        {
            set { tsk = value; }
            get { return tsk; }
        }

		public DoubleSettings()
		{
			Init();
			Text = "Front Seat";
		}

		/// <summary>
		/// Defaults: the three flight parameters and task on, waypoints and airports off.
		/// </summary>
		public override void Init()
        {
            Bugs = Bal = Mc = true;
            Apt = Wpt = false;
            Tsk = true;
		}

		/// <summary>
		/// Uses ReadBool on the backing fields, so an element holding anything other than "1" or
		/// "0" is skipped and the field keeps its default. The navigator is left on the last child
		/// element.
		/// </summary>
		public override bool Load(XPathNavigator e)
		{
            OtherChilds.Clear();
			if(e.HasChildren == false)
				return false;

			e.MoveToFirstChild();
			do
			{
				switch(e.LocalName)
				{
				case "maccready":
					ReadBool(e, ref mc);
					break;
				// The element name spelling here must match the one written in Save, or the
				// ballast flag would not round-trip.
				case "balast":
					ReadBool(e, ref bal);
					break;
				case "bugs":
					ReadBool(e, ref bugs);
					break;
				case "waypoints":
					ReadBool(e, ref wpt);
					break;
				case "airports":
					ReadBool(e, ref apt);
					break;
				case "task":
					ReadBool(e, ref tsk);
				    break; 
                // Unrecognised children are cloned and written back by SaveOthers, inside the
                // double element.
                default:
					OtherChilds.Add(e.Clone());
					break;
				}


			} while(e.MoveToNext() == true);
			return true;
		}

		public override void Save(XmlWriter e)
		{
			e.WriteStartElement("double");
			WriteBool(e, "maccready", Mc);
			WriteBool(e, "balast", Bal);
			WriteBool(e, "bugs", Bugs);
			WriteBool(e, "waypoints", Wpt);
			WriteBool(e, "airports", Apt);
			WriteBool(e, "task", Tsk);
			SaveOthers(e);
			e.WriteEndElement();
		}
    }
#endregion
}
