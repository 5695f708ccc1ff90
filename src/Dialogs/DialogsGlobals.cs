/*
 * Turns XML element descriptions into dialog item objects and builds new elements of that shape,
 * and holds shared screen size, fonts and a button rectangle list as static fields.
 * CreateItemFromXml checks the element, maps its tag to one item class and passes the parent
 * dialog, the node and setDefaults to that class's constructor. CreateNode writes the name plus l,
 * t, r and b attributes, which are exactly the attributes CreateItemFromXml requires.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;

using GalveDex.Dialogs.Items;
using GalveDex.Core;

namespace GalveDex.Dialogs
{
    public static class DialogsGlobals
    {
        public static int ScreenWidth;
        public static int ScreenHeight;

        /// <summary>
        /// Static reference fields start as null, so these fonts must be assigned before any code
        /// reads them.
        /// </summary>
        public static Font MinTextFont;
        public static Font BtnTextFont;
        public static Font MidTextFont;
        public static Font TextFont;
        public static Font MaxTextFont;        

        /// <summary>
        /// Throws if the node has no attributes, no name, or lacks any of l, t, r and b; unknown
        /// tags still succeed and yield an EmptyItem.
        /// </summary>
        public static BaseItem CreateItemFromXml(Dialog parent, XmlNode node, bool setDefaults)
        {

            if (node.Attributes == null) throw new System.Exception("Element '" + node.Name + "' does not have attributes.");

            BaseItem item;

            XmlAttribute nameAttr = (XmlAttribute)node.Attributes["name"];
            if (null == nameAttr)
                throw new System.Exception("Element '" + node.Name + "' is missing attribute 'name'.");
            string name = nameAttr.Value;

            if (null == node.Attributes["l"] || null == node.Attributes["t"] || null == node.Attributes["r"] || null == node.Attributes["b"])
                throw new System.Exception("Element '" + node.Name + "' is missing some or all position attributes.");

            // Convert.ToInt32 throws on a non-numeric position value, so malformed coordinates
            // fail here before any item is built.
            CRect pos = new CRect(
                System.Convert.ToInt32(node.Attributes["l"].Value),
                System.Convert.ToInt32(node.Attributes["t"].Value),
                System.Convert.ToInt32(node.Attributes["r"].Value),
                System.Convert.ToInt32(node.Attributes["b"].Value));


            string nodeName = node.Name;
            // Any tag starting with "spin", such as "spinint", is treated as "spin". Otherwise a
            // tag containing "list" after its first character, such as "imagelist", becomes
            // "list". "listcheck" and "listmenu" have "list" at index 0, so they keep their own
            // cases.
            if (nodeName.StartsWith("spin", System.StringComparison.Ordinal))
                nodeName = "spin";
            else if (nodeName.IndexOf("list") > 0)
                nodeName = "list";
        
            switch (nodeName) {
                case "check":       item = new CheckboxItem(parent, node, setDefaults); break;
                case "combobox":    item = new ComboItem(parent, node, setDefaults); break;
                case "combofont":   item = new ComboFontItem(parent, node, setDefaults); break;
                case "combocolor":  item = new ComboColorItem(parent, node, setDefaults); break;
                case "combowidth":  item = new ComboWidthItem(parent, node, setDefaults); break;
                case "drawtext":    item = new DrawTextItem(parent, node, setDefaults); break;
                case "edit":        item = new EditItem(parent, node, setDefaults); break;
                case "elem":        item = new ElemItem(parent, node, setDefaults); break;
                case "groupbox":    item = new GroupboxItem(parent, node, setDefaults); break;
                case "header":      item = new HeaderItem(parent, node, setDefaults); break;
                case "image":       item = new ImageItem(parent, node, setDefaults); break;
                case "label":       item = new LabelItem(parent, node, setDefaults); break;
                case "list":        item = new ListItem(parent, node, setDefaults); break;
                case "listcheck":   item = new ListCheckItem(parent, node, setDefaults); break;
                case "listmenu":    item = new ListMenuItem(parent, node, setDefaults); break;
                case "msgelem":     item = new MsgElemItem(parent, node, setDefaults); break;
                case "progressbar": item = new ProgressBarItem(parent, node, setDefaults); break;
                case "spin":         item = new SpinItem(parent, node, setDefaults); break;
                // The "memo" tag is backed by TextItem, so the tag and the class name differ.
                case "memo":       item = new TextItem(parent, node, setDefaults); break;
                case "wpselect":    item = new WpSelectItem(parent, node, setDefaults); break;
                case "slider":      item = new SliderItem(parent, node, setDefaults);break;
                default:            item = new EmptyItem(parent, node, setDefaults); break;
            }

            return item;
        }

        // creates a node of the given type and id
        static public XmlNode CreateNode(XmlDocument doc, string tag, string name, System.Drawing.Point pos)
        {
            // CreateElement does not insert the element into the document, so the caller must
            // append the returned node.
            XmlNode xmlNode = doc.CreateElement(tag);

            XmlAttribute attr = doc.CreateAttribute("name");
            attr.Value = name;
            xmlNode.Attributes.Append(attr);

            attr = doc.CreateAttribute("l");
            attr.Value = "" + pos.X;
            xmlNode.Attributes.Append(attr);

            attr = doc.CreateAttribute("t");
            attr.Value = "" + pos.Y;
            xmlNode.Attributes.Append(attr);

            attr = doc.CreateAttribute("r");
            // The right edge is fixed at 150 past the left, and the bottom is one less than the
            // top. For pos (10, 20) this writes l=10, t=20, r=160, b=19.
            attr.Value = "" + (pos.X + 150);
            xmlNode.Attributes.Append(attr);

            attr = doc.CreateAttribute("b");
            attr.Value = "" + (pos.Y - 1);
            xmlNode.Attributes.Append(attr);

            return xmlNode;
        }

        /// <summary>
        /// Created once and shared by every caller; no code here adds to it or clears it.
        /// </summary>
        public static List<Rectangle> Buttons = new List<Rectangle>();
    }
}
