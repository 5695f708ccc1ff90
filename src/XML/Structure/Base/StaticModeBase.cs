namespace GalveDex.XML.Structure.Base
{
    using System;
    using System.Collections;
    using System.Xml;
    using System.Xml.XPath;
    using GalveDex.Devices;
    using GalveDex.XML.Structure.Pages;

    /// <summary>
    /// A mode whose screen is built into the device. It shows one fixed picture, taken from the
    /// device's mode resources under the mode's Name, and has no editable pages.
    /// </summary>
    [Serializable]
    public abstract class StaticModeBase : IMode
    {
        #region Protected fields
        /// <summary>
        /// Subclasses must set this; WriteXml writes an element with this tag.
        /// </summary>
        protected String xmlTag;
        #endregion

        #region Private fields
        private AppMain parent;             // Parent app
        private String name;                // Resource name of the picture
        private String title;               // Title shown in the editor
        private Boolean enabled;            // Enabled
        private Int32 thermal;              // Thermal page, none

        private ArrayList pages;            // The one picture page
        private LXDevice pagesDevice;       // Device the picture was taken for
        #endregion

        #region Public properties
        /// <summary>
        /// Gets the app that contains this mode
        /// </summary>
        public AppMain Parent { get => parent; private set => parent = value; }
        /// <summary>
        /// Gets or sets the name of this mode, which is also the name of its picture
        /// </summary>
        public String Name { get => name; set => name = value; }
        /// <summary>
        /// Gets or sets the title of this mode
        /// </summary>
        public String Title { get => title; set => title = value; }
        /// <summary>
        /// Gets or sets if the mode is enabled or not
        /// </summary>
        public Boolean Enabled { get => enabled; set => enabled = value; }
        /// <summary>
        /// Gets or sets the thermal page; a static mode has none (-1)
        /// </summary>
        public Int32 Thermal { get => thermal; set => thermal = value; }

        /// <summary>
        /// Gets the one page of this mode, showing the picture of the current device. It is made
        /// again when the device of the profile changes.
        /// </summary>
        public ArrayList Pages
        {
            get
            {
                LXDevice device = Parent.Device;
                if (pages == null || pagesDevice != device)
                {
                    StaticPage page = new StaticPage(device.GetImageRes(Name));
                    page.Parent = this;
                    pages = new ArrayList();
                    pages.Add(page);
                    pagesDevice = device;
                }
                return pages;
            }
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Initializes a new instance of StaticModeBase with the given app
        /// </summary>
        /// <param name="parent">The parent app</param>
        protected StaticModeBase(AppMain parent)
        {
            Parent = parent;
            Enabled = true;
            Thermal = -1;
        }
        #endregion

        #region Public methods
        /// <summary>
        /// A static mode takes no pages; returns null.
        /// </summary>
        public PageBase AddNewPage()
        {
            return null;
        }
        /// <summary>
        /// A static mode takes no pages; returns null.
        /// </summary>
        public PageBase AddNewPage(PageBase page)
        {
            return null;
        }
        /// <summary>
        /// A static mode takes no pages; returns null.
        /// </summary>
        public PageBase InsertNewPage(int index)
        {
            return null;
        }
        /// <summary>
        /// A static mode takes no pages; returns null.
        /// </summary>
        public PageBase InsertNewPage(int index, PageBase page)
        {
            return null;
        }

        /// <summary>
        /// The element holds nothing to read; its presence alone enables the mode.
        /// </summary>
        /// <param name="nav">The XPathNavigator to read from</param>
        /// <returns>Always true</returns>
        public bool ReadXml(XPathNavigator nav)
        {
            return true;
        }
        /// <summary>
        /// Writes the empty element of the mode; a disabled mode writes nothing.
        /// </summary>
        /// <param name="writer">The xmlwriter to use</param>
        public void WriteXml(XmlWriter writer)
        {
            if (!Enabled) return;
            writer.WriteStartElement(xmlTag);
            writer.WriteAttributeString("name", Name);
            writer.WriteEndElement();
        }
        #endregion
    }
}
