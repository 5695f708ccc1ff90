/*
 * Holds one page of a mode: a background colour, three text styles and a list of NavSym symbols.
 * It moves them to and from XML, renders them to a bitmap, copies the page and tears it down. The
 * Parent setter builds the three styles from the owning mode's device, so Parent must be set
 * before ReadXml, WriteXml or RenderToBitmap. Setting Parent again later replaces any styles
 * already read. ReadXml fills the styles and symbols from a page element, orders the symbols and
 * calls OnPageInit on each; WriteXml writes the same shape back under the tag a subclass puts in
 * xmlTag.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Xml;
using System.Xml.XPath;
using GalveDex.Core;
using GalveDex.GUI.Transparent;
using GalveDex.Language;
using GalveDex.Symbols.Base;

namespace GalveDex.XML.Structure.Base
{
/* Generates structure:
* 
* <StaticPage />
* <navpage name="pageN" bg="color">
*   <style_title />
*   <style_data />
*   <style_single />
*   <childs>
*     <SYMBOL />
*     <SYMBOL />
*   </childs>
* </navpage>
* 
*/

    [Serializable]
    public abstract class PageBase : IDisposable
    {
        /// <summary>
        /// Element name used by WriteXml and in error messages; each subclass sets it in its
        /// constructor.
        /// </summary>
        protected string xmlTag;
        /// <summary>
        /// Excluded from serialization, so Clone sets it on the copy by hand.
        /// </summary>
        [NonSerialized]
        private IMode parent;
        public List<NavSym> Symbols;

        /// <summary>
        /// the parent This page belongs to.
        /// </summary>
        public IMode Parent
        {
            get { return parent; }
            set
            {
                parent = value;
                // A null value, as from Dispose, only clears the link. A non-null value discards
                // the current styles and builds three new ones for the parent's device, so styles
                // loaded by ReadXml are lost if Parent is assigned afterwards.
                if (parent != null)
                {
                    TitleStyle = new Style(StyleType.Title, Parent.Parent.Device);
                    DataStyle = new Style(StyleType.Data, Parent.Parent.Device);
                    SingleStyle = new Style(StyleType.Single, Parent.Parent.Device);
                }
            }
        }

        private ColorStyle backgroundColor;

        public ColorStyle BackgroundColor
        {
            get { return backgroundColor; }
            set { backgroundColor = value; }
        }

        private Style titleStyle;

        public Style TitleStyle
        {
            get { return titleStyle; }
            set { titleStyle = value; }
        }

        private Style dataStyle;

        public Style DataStyle
        {
            get { return dataStyle; }
            set { dataStyle = value; }
        }

        private Style singleStyle;

        public Style SingleStyle
        {
            get { return singleStyle; }
            set { singleStyle = value; }
        }

        /// <summary>
        /// A page that belongs to an childModeBase mode, can
        /// load, save and create xml output for the page
        /// </summary>
        protected PageBase()
        {
            // Styles are not created here; they stay null until Parent is set.
            BackgroundColor = new ColorStyle(Color.Black);
            Symbols = new List<NavSym>();
        }

        public virtual bool ReadXml(XPathNavigator nav)
        {
            // Case-sensitive substring test: navpage passes, and any element without 'page' in its
            // name throws.
            if (!nav.LocalName.Contains("page"))
                throw new XmlException(String.Format(Lang.GetString("Exception_ElementExpected"), nav.LocalName, xmlTag));

            if (nav.HasAttributes)
            {
		        // don't assign null values from file to backgroundColor
                string attValue = nav.GetAttribute("bg", "");
                // GetAttribute gives an empty string for a missing attribute, so an absent or
                // empty bg keeps the current colour, black from the constructor.
                if (!String.IsNullOrEmpty(attValue))
		        {
                    BackgroundColor.BackgroundColor = Tools.ConvertToColor(attValue);
		        }
            }

            // page has no children?
            if (!nav.HasChildren) return false;

            // move to first child
            nav.MoveToFirstChild();

            // The navigator is moved into the children and left on the last one, not back on the
            // page element.
            do
            {
                if (nav.LocalName == "style_title")
                {
                    TitleStyle.ReadXml(nav.ReadSubtree());
                }
                else if (nav.LocalName == "style_data")
                {
                    DataStyle.ReadXml(nav.ReadSubtree());
                }
                else if (nav.LocalName == "style_single")
                {
                    SingleStyle.ReadXml(nav.ReadSubtree());
                }
                else if (nav.LocalName == "childs")
                {
                    // An empty childs element adds no symbols; continue jumps to the MoveToNext
                    // test, so the next sibling is still read.
                    if (!nav.HasChildren)
                        continue;
                    // A clone walks the symbols so nav stays on childs and the outer loop can move
                    // on to its siblings.
                    XPathNavigator nav1 = nav.Clone();
                    nav1.MoveToFirstChild();

                    // Navsyms contain only one depth of child nodes, so a simple
                    // loop over the siblings is enough
                    do
                    {
                        // The element name must match a type in GalveDex.Symbols. An unknown name
                        // throws, leaving the symbols read so far in the list.
                        Type type = Tools.GetType("GalveDex.Symbols", nav1.LocalName);
                        if (type == null)
                            throw new XmlException(
                                String.Format(Lang.GetString("Exception_ElementExpected"), nav1.LocalName, xmlTag));

                        // Each symbol type needs a constructor taking the owning page, and the
                        // symbol's ReadXml sees only its own subtree.
                        NavSym sym = (NavSym) Activator.CreateInstance(type, new object[] { this });
                        sym.ReadXml(nav1.ReadSubtree());
                        Symbols.Add(sym);
                    } while (nav1.MoveToNext());
                }
                else
                {
                    // Any child other than the three styles and childs aborts the load.
                    throw new Exception(String.Format(Lang.GetString("Exception_UndefinedChildType"), xmlTag, nav.LocalName));
                }
            } while (nav.MoveToNext());
            
            // Symbols are reordered in place before their page-init hook runs.
            Tools.EnsureProperSymbolOrder(Symbols);

            foreach (NavSym s in Symbols)
            {
                NavSym sym = s;
                sym.OnPageInit();
            }
                

            return true;
        }

        public virtual void WriteXml(XmlWriter writer, int num)
        {
            writer.WriteStartElement(xmlTag);
            // Pages are named by position, so num 2 gives name="page2"; ReadXml does not read this
            // attribute back.
            writer.WriteAttributeString("name", "page" + num);
            writer.WriteAttributeString("bg", Tools.ConvertToHex(BackgroundColor.BackgroundColor));

            TitleStyle.WriteXml(writer);
            DataStyle.WriteXml(writer);
            SingleStyle.WriteXml(writer);

            writer.WriteStartElement("childs");

            // Reordering changes the live Symbols list, not only the written output.
            Tools.EnsureProperSymbolOrder(Symbols);

            foreach (NavSym symbol in Symbols)
                symbol.WriteXml(writer);

            writer.WriteEndElement();
            writer.WriteEndElement();
        }

        /// <summary>
        /// Reads Parent.Parent.Device, so Parent must be set; the caller owns the returned bitmap.
        /// </summary>
        public virtual Bitmap RenderToBitmap()
        {
            Size rect = Parent.Parent.Device.ScreenSize;
            Bitmap temp = new Bitmap(rect.Width, rect.Height);

            using (Graphics g = Graphics.FromImage(temp))
            {
                g.Clear(BackgroundColor.BackgroundColor);

                // A throwaway panel sized to the screen serves as each symbol's parent while it
                // paints onto g, and the symbol is detached again afterwards.
                TPanel vPanel = new TPanel();
                vPanel.BackColor = BackgroundColor.BackgroundColor;
                vPanel.SetBounds(0, 0, rect.Width, rect.Height);

                foreach (NavSym symbol in Symbols)
                {
                    symbol.Parent = vPanel;
                    symbol.Paint(g);
                    symbol.Parent = null;
                }
            }

            return temp;
        }

        public PageBase Clone()
        {
            // Until the loop below, symbols in the copy still point back to this page; the loop
            // rehomes each one to the copy and runs its post-copy hook.
            PageBase page = Tools.DeepClone<PageBase>(this);
            // Assigned through the field, not the property, so the copied styles are kept rather
            // than rebuilt.
            page.parent = parent;

            foreach (NavSym ns in page.Symbols)
            {
                ns.ParentPage = page;
                ns.OnDeserialized();
            }

            return page;
        }

        public void Dispose()
        {
            // Detaches each symbol, disposes the Graphics returned by its canvas surface, then
            // empties the list.
            for (int i = 0; i < Symbols.Count; i++)
            {
                NavSym s = Symbols[i];
                s.Parent = null;
                Graphics g = s.m_canvas.GetSurface();
                if (g != null)
                    g.Dispose();
            }

            Symbols.Clear();

            // Goes through the setter, which with null only clears the link and leaves the styles
            // in place.
            Parent = null;
        }
    }
}
