namespace GalveDex.XML.Structure.Base
{
    using System.Collections;
    using System;
    using GalveDex.Language;
    using System.Xml;
    using System.Xml.XPath;
    using GalveDex.Symbols;

    /// <summary>
    /// Defines the base system for a child mode
    /// </summary>
    /// <typeparam name="T">The Type of Page to contain.</typeparam>
    [Serializable]
    public class ChildModeBase<T> : IMode where T : PageBase, new()
    {
        #region Protected fields
        /// <summary>
        /// Subclasses must set this; WriteXml opens its element with this tag.
        /// </summary>
        protected String xmlTag;        // The xml tag to use
        #endregion

        #region Private fields
        private AppMain parent;             // Parent app
        private String name;                // Mode name
        private Boolean enabled;            // Enabled

        private ActionList actions;         // List of actions
        private ActionList remoteActions;   // List of remote actions

        private ArrayList pages;            // List of pages
        private Int32 thermal;              // Thermal level

        private MsgSym message;             // Messages
        #endregion

        #region Public properties
        /// <summary>
        /// Gets or sets the app that contains this mode
        /// </summary>
        public AppMain Parent { get => parent; private set => parent = value; }
        /// <summary>
        /// Gets or sets the name of this mode
        /// </summary>
        public String Name { get => name; set => name = value; }
        /// <summary>
        /// Gets or sets if the mode is enabled or not
        /// </summary>
        public Boolean Enabled { get => enabled; set => enabled = value; }

        /// <summary>
        /// Gets or sets the actions for this mode
        /// </summary>
        public ActionList Actions { get => actions; set => actions = value; }
        /// <summary>
        /// Gets or sets the remote actions for this mode
        /// </summary>
        public ActionList RemoteActions { get => remoteActions; set => remoteActions = value; }

        /// <summary>
        /// Gets or sets the list of pages for this mode
        /// </summary>
        public ArrayList Pages { get => pages; set => pages = value; }

        /// <summary>
        /// Gets or sets the thermal level
        /// </summary>
        public Int32 Thermal { get => thermal; set => thermal = value; }

        /// <summary>
        /// Gets or sets the messages for this mode
        /// </summary>
        public MsgSym Message { get => message; set => message = value; }
        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of ChildModeBase with the given app
        /// </summary>
        /// <param name="parent">The parent app</param>
        public ChildModeBase(AppMain parent)
        {
            Parent = parent;

            Actions = new ActionList("actionsv2");
            RemoteActions = new ActionList("remoteactions");

            Pages = new ArrayList();
            Enabled = true;
            // Thermal acts as an index into Pages: WriteXml emits it only while it is a valid page
            // index.
            Thermal = 0;
        }
        #endregion

        #region Public methods
        /// <summary>
        /// Adds a new Page for this mode
        /// </summary>
        /// <returns>The new and referenced page</returns>
        public PageBase AddNewPage()
        {
            T instance = new T();
            // Pages always get this mode as Parent before they are stored.
            instance.Parent = this;
            Pages.Add(instance);

            return instance;
        }
        /// <summary>
        /// Adds a new Page for this mode based upon the given page
        /// </summary>
        /// <param name="page">The page to base the new page off</param>
        /// <returns>The referenced page</returns>
        public PageBase AddNewPage(PageBase page)
        {
            // Unlike the parameterless overload, Parent is not set here; this mode is passed to
            // XmlTool.XmlClone instead.
            T instance = ClonePage(page);
            Pages.Add(instance);

            return instance;
        }
        /// <summary>
        /// Inserts a new Page for this mode at the given index
        /// </summary>
        /// <param name="index">The index to add to</param>
        /// <returns>The new and referenced page</returns>
        public PageBase InsertNewPage(int index)
        {
            T instance = new T();
            instance.Parent = this;
            // ArrayList.Insert throws when index is negative or greater than Pages.Count.
            Pages.Insert(index, instance);

            return instance;
        }
        /// <summary>
        /// Inserts a new Page for this mode at the given index, based upon the given page
        /// </summary>
        /// <param name="index">The index to add to</param>
        /// <param name="page">The page to base the new page off</param>
        /// <returns>The referenced page</returns>
        public PageBase InsertNewPage(int index, PageBase page)
        {
            T instance = ClonePage(page);
            Pages.Insert(index, instance);

            return instance;
        }

        /// <summary>
        /// Returns the type of page contained in this mode
        /// </summary>
        /// <returns>The type of page</returns>
        public Type PageType()
        {
            return typeof(T);
        }


        private T ClonePage(PageBase page)
        {
            return (T)XmlTool.XmlClone(page, typeof(T), this);
        }

        /// <summary>
        /// Reads the childmode from a given XpathNavigator
        /// </summary>
        /// <param name="nav">The XPathNavigator to read from</param>
        /// <returns>A boolean to indicate if childmode exists</returns>
        public bool ReadXml(XPathNavigator nav)
        {
            // An empty element returns false and leaves Thermal and all lists untouched.
            if (!nav.HasChildren)
                return false;

            Int32 result = 0;

            // A missing or non-numeric thermal attribute keeps the current value.
            if (Int32.TryParse(nav.GetAttribute("thermal", ""), out result))
            {
                Thermal = result;
            }

            nav.MoveToFirstChild();

            do
            {
                switch (nav.LocalName)
                {
                    // Both tag names feed the same list; the "actionsv2" list accepts "actions" by
                    // its prefix check.
                    case "actionsv2":
                    case "actions":
                        // Pass clones so the child readers can move their navigator without moving
                        // this loop's navigator.
                        Actions.ReadXml(nav.Clone());
                        break;

                    case "remoteactions":
                        RemoteActions.ReadXml(nav.Clone());
                        break;

                    case "msgsym":
                        // Created on first use, so several "msgsym" elements all read into one
                        // instance.
                        if (Message == null)
                            Message = new MsgSym(null);

                        // ReadSubtree limits the reader to this element and its descendants.
                        Message.ReadXml(nav.ReadSubtree());
                        break;

                    case "childs":
                        if (nav.HasChildren)
                        {
                            XPathNavigator pagenav = nav.Clone();
                            pagenav.MoveToFirstChild();

                            do
                            {
                                T page = new T();
                                page.Parent = this;
                                page.ReadXml(pagenav.Clone());
                                // Pages are appended, never replaced, so reading into a mode that
                                // already holds pages keeps the old ones in front.
                                this.Pages.Add(page);
                            } while (pagenav.MoveToNext());
                        }
                        break;

                    default:
                        // An unknown element aborts the read; lists and pages filled so far stay
                        // filled.
                        throw new XmlException(String.Format(Lang.GetString("Exception_ElementExpected"), nav.LocalName, "actions, remoteactions or childs"));
                }
            } while (nav.MoveToNext());
            return true;
        }
        /// <summary>
        /// Writes the childmode to a given xmlwriter
        /// </summary>
        /// <param name="writer">The xmlwriter to use</param>
        public void WriteXml(XmlWriter writer)
        {
            // A disabled mode writes nothing, not even its element.
            if (!Enabled) return;
            writer.WriteStartElement(xmlTag);
            writer.WriteAttributeString("name", Name);

            // With 3 pages only 0, 1 or 2 is written; with no pages thermal is never written, and
            // a later read keeps Thermal at 0.
            if (0 <= Thermal && Thermal < Pages.Count)
                writer.WriteAttributeString("thermal", Thermal.ToString());

            Actions.WriteXml(writer);
            RemoteActions.WriteXml(writer);

            writer.WriteStartElement("childs");
            // Pages are numbered from 1 in the output.
            Int32 idx = 1;
            foreach (T page in Pages)
                page.WriteXml(writer, idx++);

            writer.WriteEndElement();

            // Written after "childs"; ReadXml accepts the children in any order.
            if (Message != null)
                Message.WriteXml(writer);

            writer.WriteEndElement();
        }
        #endregion

        #region Override standard

        /// <summary>
        /// Determines if the compared mode is equal to the current instance
        /// </summary>
        /// <param name="obj">The mode to compare</param>
        /// <returns>A boolean to indicate if the instances are equal</returns>
        public override bool Equals(object obj)
        {
            // Two modes are equal when they have the same exact type and name, whatever their
            // pages or actions.
            if (obj == null || this.GetType() != obj.GetType())
                return false;

            if (!String.Equals(obj.ToString(), this.ToString()))
                return false;

            return true;

        }

        /// <summary>
        /// Gets the hashvalue for this instance
        /// </summary>
        /// <returns>The hashvalue for this instance</returns>
        public override int GetHashCode()
        {
            // Hashes Name so it agrees with Equals.
            return Name != null ? Name.GetHashCode() : 0;
        }
        /// <summary>
        /// Returns the name of this mode.
        /// </summary>
        /// <returns>The modename</returns>
        public override String ToString()
        {
            return Name;
        }
        #endregion
    }
}
